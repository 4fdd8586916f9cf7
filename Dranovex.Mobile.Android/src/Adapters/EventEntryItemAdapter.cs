using Android.Content;
using Android.Runtime;
using Android.Views;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Plugin.Color.Platforms.Android;
using System.Linq;
using AndroidX.RecyclerView.Widget;
using Dranovex.Mobile.Android.Helpers;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
namespace Dranovex.Mobile.Android.Adapters
{
    public class EventEntryItemAdapter : MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerAdapter
    {
        private IMvxAndroidBindingContext _context;
        private EventEntryViewModel _viewModel;
        public EventEntryItemAdapter(IMvxAndroidBindingContext bindingContext, EventEntryViewModel viewModel) : base(bindingContext)
        {
            _context = bindingContext;
            _viewModel = viewModel;
        }
        /// <summary>
        /// Each bind hands the holder the event at the matching ItemsSource position so its actions
        /// refresh.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            var itemPosition = GetItemsSourcePosition(position);
            // Relies on OnCreateViewHolder always returning an EventItemViewHolder.
            var viewHolder = holder as EventItemViewHolder;
            viewHolder.RefreshHolderActions(_viewModel.Events[itemPosition]);
        }

        //We need to create EventItemViewHolder because MvvmCross event handlers for some reason don't gets removed when the holder is being reused which will end us up causing the handlers to get duplicated
        //Consequently when there's a value change, instead of the handler being called once, it gets called two or more times (depending on if the holder is being reused and not being initialized with a new EventItemViewModel value)
        //Creating  new EventItemViewHolder is a last resort but the alternatives would be to remove the MvvmCross bindings from xml and bind (and initialize) manually via code and try to figure out which
        //bindings/properties need to be updated vs. manually keeping track of which event handlers should be removed and evaluating whether the EventItemViewModel should or shouldn't be initialized again
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var context = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            var view = InflateViewForHolder(parent, viewType, context);
            // The view type equals the position, so viewType indexes straight into Events.
            var eventItem = _viewModel.Events[viewType];
            return new EventItemViewHolder(view, context, eventItem);
        }
        /// <summary>
        /// Returning the position gives every row its own view type, so a holder is never reused
        /// for a different event and bound handlers are not duplicated.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }
    }
}
