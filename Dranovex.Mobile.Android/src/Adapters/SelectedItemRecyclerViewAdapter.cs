/*
 * Single-selection list adapter: each bound row gets a click listener that flips the row's
 * Activated state, copies it into the item's IsSelected flag, runs ItemClick and records the
 * chosen row in SelectedPosition and SelectedViewHolder, which OnBindViewHolder reads back to
 * restore the highlight.
 */
using Android.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using AView = Android.Views.View;
using AndroidX.RecyclerView.Widget;
using Dranovex.Mobile.Application.ViewModels.Worklist;
namespace Dranovex.Mobile.Android.Adapters
{
    public class SelectedItemRecyclerViewAdapter : MvxRecyclerAdapter
    {
        public RecyclerView.ViewHolder SelectedViewHolder { get; set; }

        /// <summary>
        /// -1 means no row is selected; the listener resets it to -1 when the selected row is
        /// clicked again.
        /// </summary>
        public int SelectedPosition { get; set; } = -1;

        public SelectedItemRecyclerViewAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {

        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            // A new listener is attached on every bind, so it carries the holder and position of
            // this bind.
            holder.ItemView.SetOnClickListener(new SelectedItemListener(this, holder, position));
            // A row shows as selected only if it is the recorded position and its item still
            // reports IsSelected; Activated then copies that state.
            holder.ItemView.Selected = SelectedPosition == position && (GetItem(position) as WorklistAnimalViewModel).IsSelected;
            holder.ItemView.Activated = holder.ItemView.Selected;
        }
    }
    public class SelectedItemListener : Java.Lang.Object, AView.IOnClickListener
    {
        public MvxRecyclerAdapter Adapter {
            get;
            private set;
        }
        public RecyclerView.ViewHolder Holder {
            get; 
            private set;
        }
        public int Position {
            get;
            private set;
        }
        public SelectedItemListener(MvxRecyclerAdapter adapter, RecyclerView.ViewHolder holder, int position)
        {
            Adapter = adapter;
            Holder = holder;
            Position = position;
        }

        public void OnClick(AView v)
        {
            var selectedAdapter = Adapter as SelectedItemRecyclerViewAdapter;
            var selectedViewHolder = selectedAdapter.SelectedViewHolder;
            var selectedPosition = selectedAdapter.SelectedPosition;
            var worklistAnimal = Adapter.GetItem(Position) as WorklistAnimalViewModel;
            // For example, with row 2 selected, clicking row 5 turns row 2 off and row 5 on;
            // clicking row 2 instead only toggles row 2 off and clears the selection.
            var shouldUnselect = selectedPosition == Position;
            if(selectedViewHolder != null && !shouldUnselect)
            {
                ToggleView(selectedViewHolder.ItemView);
                Adapter.NotifyItemChanged(selectedPosition);
            }
            ToggleView(Holder.ItemView);
            // Read after the toggle, so the item's flag matches the row's new highlight.
            worklistAnimal.IsSelected = Holder.ItemView.Activated;
            Adapter.ItemClick.Execute(worklistAnimal);
            selectedAdapter.SelectedPosition = shouldUnselect ? -1 : Position;
            selectedAdapter.SelectedViewHolder = shouldUnselect ? null : Holder;
            Adapter.NotifyItemChanged(Position);
        }
        public void ToggleView(AView view)
        {
            view.Activated = !view.Activated;
        }
    }
}
