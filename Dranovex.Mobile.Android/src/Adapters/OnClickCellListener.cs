/*
 * Provides a click listener and an adapter for event entry rows. OnClickCellListener passes a
 * click on to the view model's SelectCellCommand, with the cell id it was built with.
 * VetlistEventEntryItemAdapter serves the Events list of either a VetlistAddEventViewModel or an
 * AddEventViewModel, whichever its constructor received. Like the other per-position adapters, it
 * makes each position its own view type, so holders are created and refreshed from the event at
 * that index.
 */
using System;
using Android.Views;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using AndroidX.RecyclerView.Widget;

namespace Dranovex.Mobile.Android.Adapters
{
    public class OnClickCellListener : Java.Lang.Object, View.IOnClickListener
    {
        private EventItemChangeViewModel _viewModel;
        private int _cellId;

        public MvxRecyclerAdapter Adapter { get; private set; }
        public RecyclerView.ViewHolder Holder { get; private set; }
        public int Position { get; private set; }

        public OnClickCellListener(MvxRecyclerAdapter adapter, RecyclerView.ViewHolder holder, int position)
        {
            Adapter = adapter;
            Holder = holder;
            Position = position;
        }

        /// <summary>
        /// OnClick reads the view model and cell id set by this constructor, passing the id as the
        /// command parameter.
        /// </summary>
        public OnClickCellListener(EventItemChangeViewModel viewModel, int cellId)
        {
            _cellId = cellId;
            _viewModel = viewModel;
        }

        public void OnClick(View v)
        {            
            _viewModel.SelectCellCommand.Execute(_cellId);
        }
    }

    public class VetlistEventEntryItemAdapter : MvxRecyclerAdapter
    {
        private IMvxAndroidBindingContext _context;
        private VetlistAddEventViewModel _viewModel;
        private AddEventViewModel _viewModelAddEvent;

        public VetlistEventEntryItemAdapter(IMvxAndroidBindingContext bindingContext, VetlistAddEventViewModel viewModel) : base(bindingContext)
        {
            _context = bindingContext;
            _viewModel = viewModel;
        }

        public VetlistEventEntryItemAdapter(IMvxAndroidBindingContext bindingContext, AddEventViewModel viewModel) : base(bindingContext)
        {
            _context = bindingContext;
            _viewModelAddEvent = viewModel;
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            var itemHolder = holder as EventItemViewHolder;
            // A non-null AddEventViewModel takes priority; otherwise the VetlistAddEventViewModel
            // from the other constructor supplies the events.
            if (_viewModelAddEvent != null)
            {
               itemHolder.RefreshHolderActions(_viewModelAddEvent.Events[GetItemsSourcePosition(position)]);
            }
            else
            {
                itemHolder.RefreshHolderActions(_viewModel.Events[GetItemsSourcePosition(position)]);

            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var context = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            var view = InflateViewForHolder(parent, viewType, context);
            if (_viewModelAddEvent != null)
            {
                // viewType is the position, so viewType 2, for example, builds a holder for
                // Events[2] of whichever view model is set.
                return new EventItemViewHolder(view, context, _viewModelAddEvent.Events[viewType]);
            }
             return new EventItemViewHolder(view, context, _viewModel.Events[viewType]);
        }

        /// <summary>
        /// One view type per position, so the viewType that OnCreateViewHolder receives is always a
        /// row index.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }
    }
}
