/*
 * Keeps at most one task row selected in a RecyclerView. The adapter records the selected position
 * and holder. Each bind attaches a new click listener for that position and marks the row selected
 * only if it is that position and its TaskItemViewModel has IsSelected set. On a click, the
 * listener turns off the previous row, toggles the clicked row, writes the result back to the view
 * model, runs ItemClick and updates the adapter's record.
 */
using AndroidX.RecyclerView.Widget;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Data.Entities;
using Android.Views;

namespace Dranovex.Mobile.Android.Adapters
{
    public class SelectedTaskItemRecyclerViewAdapter : MvxRecyclerAdapter
    {
        public RecyclerView.ViewHolder SelectedViewHolder { get; set; }
        /// <summary>
        /// -1 means no row is selected.
        /// </summary>
        public int SelectedPosition { get; set; } = -1;

        public SelectedTaskItemRecyclerViewAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            holder.ItemView.SetOnClickListener(new SelectedTaskItemListener(this, holder, position));

            // Activated is set to match Selected, so the row's activated state follows the
            // recorded selection after every bind.
            holder.ItemView.Selected = (SelectedPosition == position) && (GetItem(position) as TaskItemViewModel).IsSelected;
            holder.ItemView.Activated = holder.ItemView.Selected;

            base.OnBindViewHolder(holder, position);
        }
    }

    public class SelectedTaskItemListener : Java.Lang.Object, View.IOnClickListener
    {
        public MvxRecyclerAdapter Adapter { get; private set; }
        public RecyclerView.ViewHolder Holder { get; private set; }
        public int Position { get; private set; }

        public SelectedTaskItemListener(MvxRecyclerAdapter adapter, RecyclerView.ViewHolder holder, int position)
        {
            Adapter = adapter;
            Holder = holder;
            Position = position;
        }

        public void OnClick(View v)
        {
            var rAdapter = (SelectedTaskItemRecyclerViewAdapter)Adapter;
            var holder = rAdapter.SelectedViewHolder;
            var previouslySelected = rAdapter.SelectedPosition;
            var taskItemViewModel = Adapter.GetItem(Position) as TaskItemViewModel;
            // Example: with row 2 selected, a click on row 5 turns row 2 off, turns row 5 on with
            // Selected status and records 5. A second click on row 5 skips the old-row step, turns
            // row 5 off with Complete status and records -1.
            var isSelectedAlready = previouslySelected == Position;
            var holderVisible = holder != null && !isSelectedAlready;

            if (holderVisible)
            {
                ToggleView(holder.ItemView);
                Adapter.NotifyItemChanged(previouslySelected);
            }

            ToggleView(Holder.ItemView);
            taskItemViewModel.IsSelected = Holder.ItemView.Activated;
            taskItemViewModel.StatusRow =  Holder.ItemView.Activated
                                        ? TaskItemViewModel.StatusTaskRow.Selected
                                        : TaskItemViewModel.StatusTaskRow.Complete;


            Adapter.ItemClick.Execute(taskItemViewModel);
            rAdapter.SelectedPosition = isSelectedAlready ? -1 : Position;
            rAdapter.SelectedViewHolder = isSelectedAlready ? null : Holder;

            Adapter.NotifyItemChanged(Position);
        }

        /// <summary>
        /// Flips Activated; OnClick reads the new value back to set the task's IsSelected and
        /// StatusRow.
        /// </summary>
        public void ToggleView(View view)
        {
            view.Activated = !view.Activated;
        }
    }
}
