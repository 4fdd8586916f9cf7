/*
 * Shows the done tasks in a recycler view whose cells are bound through a selection-aware adapter.
 * Swipe handling is attached only when the tasks view model provides an undo action for done
 * items. When the view model raises UnSelectItemEvent, the adapter's selected position is reset
 * and the highlight on the held cell is cleared. ViewModel is cast to TasksViewModel at each use,
 * so this fragment expects that view model type.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Cheeseknife;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using Dranovex.Mobile.Android.Adapters;
using Dranovex.Mobile.Android.Utilities;
using Dranovex.Mobile.Application.ViewModels.Tasks;

namespace Dranovex.Mobile.Android.Fragments
{
    public class TaskDoneFragment : MvxFragment
    {

        [InjectView(Resource.Id.doneRecyclerView)]
        public MvxRecyclerView DoneRecyclerView { get; set; }

        /// <summary>
        /// inicializar la vista de la tarea realizadas
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.fragment_taskdone, null);
            Cheeseknife.Inject(this, view);

            (DoneRecyclerView.GetItemAnimator() as SimpleItemAnimator).SupportsChangeAnimations = false;
            // The orientation argument 0 is the horizontal orientation constant of
            // DividerItemDecoration.
            DoneRecyclerView.AddItemDecoration(new DividerItemDecoration(Context, 0));
            // The adapter is built from the fragment's binding context so that cells can bind to
            // the task items.
            DoneRecyclerView.Adapter = new SelectedTaskItemRecyclerViewAdapter(BindingContext);

            // Without an undo action there is nothing to do on swipe, so no touch helper is
            // attached and done items cannot be swiped.
            if ((ViewModel as TasksViewModel).UndoDoneAction != null)
            {
                // The callback receives the recycler view, the done-cell layout and the undo
                // action that a swipe on a done item should run.
                var doneCallBack =
                    new SwipeHelperCallback<TaskItemViewModel>(
                        Context,
                        DoneRecyclerView,
                        null,
                        Resource.Layout.cell_taskdone,
                        (ViewModel as TasksViewModel).UndoDoneAction);

                // Attaching the helper is what makes the recycler view react to swipe gestures
                // through the callback above.
                var todoItemTouchHelper = new ItemTouchHelper(doneCallBack);
                todoItemTouchHelper.AttachToRecyclerView(DoneRecyclerView);
            }
            //suscribirse a los eventos relacionados a taskList hecho
            (ViewModel as TasksViewModel).UnSelectItemEvent += OnUnSelectItem;
            return view;
        }  
        /// <summary>
        /// The position is reset to -1 before the holder check, so the adapter's selection is
        /// cleared even when no cell is currently held; the highlight is removed only when a holder
        /// exists.
        /// </summary>
        private void OnUnSelectItem(object sender, EventArgs e)
        {
            (DoneRecyclerView.Adapter as SelectedTaskItemRecyclerViewAdapter).SelectedPosition = -1;
            if ((DoneRecyclerView.Adapter as SelectedTaskItemRecyclerViewAdapter).SelectedViewHolder == null)
            {
                return;
            }
            (DoneRecyclerView.Adapter as SelectedTaskItemRecyclerViewAdapter).SelectedViewHolder.ItemView.Selected = false;
        }
        
    }
}
