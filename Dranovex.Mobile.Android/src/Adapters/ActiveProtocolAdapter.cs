/*
 * Shows a hospital animal's active protocols in a RecyclerView, one row per entry in the view
 * model's Protocols list, each row with up to five note and day label pairs. The adapter gives
 * every position its own view type, so OnCreateViewHolder can pick the protocol by that type, and
 * a holder is only reused for its own position. A holder fills its labels once when built, if the
 * protocol is enabled. OnBindViewHolder then clears them and fills them again from the protocol at
 * the bound position.
 */
using System.Collections.Generic;
using Dranovex.Mobile.Application.ViewModels.Worklist;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Android.Adapters
{
    public class ActiveProtocolAdapter : MvxRecyclerAdapter
    {
        private HospitalAnimalDetailsViewModel _viewModel;

        public ActiveProtocolAdapter(IMvxAndroidBindingContext bindingContext, HospitalAnimalDetailsViewModel viewModel) : base(bindingContext)
        {
            _viewModel = viewModel;
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            // Base binding runs first; the holder's labels are then reset and refilled from the
            // protocol at the items-source index that matches this adapter position.
            base.OnBindViewHolder(holder, position);
            var itemHolder = holder as ActiveProtocolHolder;
            itemHolder.RefreshHolderActions(_viewModel.Protocols[GetItemsSourcePosition(position)]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var context = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            var view = InflateViewForHolder(parent, viewType, context);
            // viewType equals the position (see GetItemViewType), so it indexes Protocols
            // directly: viewType 3 builds a holder for Protocols[3].
            return new ActiveProtocolHolder(view, context, _viewModel.Protocols[viewType]);
        }

        /// <summary>
        /// Returning the position gives each row a distinct view type, and RecyclerView only
        /// recycles a holder into positions with the same view type.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }
    }

    public class ActiveProtocolHolder : MvxRecyclerViewHolder
    {
        private ActiveProtocolItemViewModel _viewModel;
        
        [InjectView(Resource.Id.activeProtocol_textView_detail1)]
        public TextView Detail1 { get; set; }
        [InjectView(Resource.Id.activeProtocol_textView_day1)]
        public TextView Day1 { get; set; }

        [InjectView(Resource.Id.activeProtocol_textView_detail2)]
        public TextView Detail2 { get; set; }
        [InjectView(Resource.Id.activeProtocol_textView_day2)]
        public TextView Day2 { get; set; }

        [InjectView(Resource.Id.activeProtocol_textView_detail3)]
        public TextView Detail3 { get; set; }
        [InjectView(Resource.Id.activeProtocol_textView_day3)]
        public TextView Day3 { get; set; }

        [InjectView(Resource.Id.activeProtocol_textView_detail4)]
        public TextView Detail4 { get; set; }
        [InjectView(Resource.Id.activeProtocol_textView_day4)]
        public TextView Day4 { get; set; }

        [InjectView(Resource.Id.activeProtocol_textView_detail5)]
        public TextView Detail5 { get; set; }
        [InjectView(Resource.Id.activeProtocol_textView_day5)]
        public TextView Day5 { get; set; }

        IList<TextView> _detailLabels = new List<TextView>();
        IList<TextView> _dayLabels = new List<TextView>();

        public ActiveProtocolHolder(View itemView, IMvxAndroidBindingContext context, ActiveProtocolItemViewModel viewModel) : base(itemView, context)
        {
            // Injection must come before PrepareUIComponents, which copies the injected Detail and
            // Day properties into the two label lists.
            Cheeseknife.Inject(this, itemView);          
            _viewModel = viewModel;
            PrepareUIComponents();
        }

        /// <summary>
        /// Hides and empties all five pairs, then shows only as many as the protocol has details,
        /// so no text from an earlier bind stays visible.
        /// </summary>
        public void RefreshHolderActions(ActiveProtocolItemViewModel viewModel)
        {
            for (var i = 0; i < _detailLabels.Count; i++)
            {
                _detailLabels[i].Text = string.Empty;
                _detailLabels[i].Visibility = ViewStates.Gone;

                _dayLabels[i].Text = string.Empty;
                _dayLabels[i].Visibility = ViewStates.Gone;
            }

            PopulateCells(viewModel);
        }

        private void PrepareUIComponents()
        {
            _detailLabels = new List<TextView>
            {
                Detail1,
                Detail2,
                Detail3,
                Detail4,
                Detail5
            };

            _dayLabels = new List<TextView>
            {
                Day1,
                Day2,
                Day3,
                Day4,
                Day5
            };
           
             // A disabled protocol is not filled here; its labels are only set when
             // RefreshHolderActions runs on bind.
             if (!_viewModel.IsEnabled)
             {
                return;
             }

            PopulateCells(_viewModel);
        }

        private void PopulateCells(ActiveProtocolItemViewModel viewModel)
        {
            // A null Details list skips the loop, since a null count makes the comparison false;
            // entries beyond the five slots are not shown.
            for (var i = 0; i < viewModel.Details?.Count && i < _detailLabels.Count; i++)
            {
                // populate cells
                _detailLabels[i].Text = viewModel.Details[i]?.Note;
                _detailLabels[i].Visibility = ViewStates.Visible;

                // Every shown row gets the same day value, the protocol's CurrentDay, not a value
                // taken from the detail.
                _dayLabels[i].Text = viewModel.CurrentDay.ToString();
                _dayLabels[i].Visibility = ViewStates.Visible;
            }
        }
    }
}
