/*
 * Shows the to-do tasks either as a one-column list or as a four-column grid of animal groups,
 * switching layout manager, cell template, item source and scroll position together in
 * ToggleGridView. The tasks view model drives everything through events: selection changes,
 * refresh of the selected cell and requests to show the grid or the list. ToggleGridView runs when
 * the view is created, on every resume and on each grid or list event, so the display always
 * follows CurrentOpenTaskListViewOption. The unselect, select and grid/list handlers are detached
 * in OnDestroyView.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Cheeseknife;
using System;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Dranovex.Mobile.Android.Adapters;
using Dranovex.Mobile.Android.Utilities;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Android.Fragments
{
    public class TaskToDoFragment : MvxFragment
    {
        /// <summary>
        /// Both modes use a GridLayoutManager; the list is a grid with one column.
        /// </summary>
        private const int _gridColumnsNumber = 4;
        private const int _listColumnsNumber = 1;

        [InjectView(Resource.Id.todoRecyclerView)]
        public MvxRecyclerView ToDoRecyclerView { get; set; }
 
        /// <summary>
        /// inicializar la vista de la tarea por hacer
        /// </summary>
        /// <returns>La nueva view</returns>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.fragment_tasktodo, null);
            Cheeseknife.Inject(this, view);

            (ToDoRecyclerView.GetItemAnimator() as SimpleItemAnimator).SupportsChangeAnimations = false;
            // Selection state lives in this adapter, so the handlers below read and reset it
            // there.
            ToDoRecyclerView.Adapter = new SelectedTaskItemRecyclerViewAdapter(BindingContext);
            //suscribirse a los eventos relacionados a taskList por hacer
            (ViewModel as TasksViewModel).UnSelectItemEvent += OnUnSelectItem;
            (ViewModel as TasksViewModel).RefreshItem += RefreshItem;
            (ViewModel as TasksViewModel).SelectItemEvent += OnSelectItem;
            (ViewModel as TasksViewModel).GoToGridViewEvent += OnGoToGridView;
            (ViewModel as TasksViewModel).GoToListViewEvent += OnGoToListView;

            //recargar las coleccion de items
            ToggleGridView();

            // ToggleGridView has already picked the layout, source and scroll position before the
            // view is returned.
            return view;
        }

        /// <summary>
        /// Only the selected cell is asked to lay out again; nothing happens when no cell is
        /// selected.
        /// </summary>
        private void RefreshItem(object sender, EventArgs e)
        {
            (ToDoRecyclerView.Adapter as SelectedTaskItemRecyclerViewAdapter).SelectedViewHolder?.ItemView?.RequestLayout();
        }

        /// <summary>
        /// Reapplies the layout so a view option changed while the fragment was paused is shown on
        /// return.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            ToggleGridView();
        }

        private void OnUnSelectItem(object sender, EventArgs e)
        {
            (ToDoRecyclerView.Adapter as SelectedTaskItemRecyclerViewAdapter).SelectedPosition = -1;
            if ((ToDoRecyclerView.Adapter as SelectedTaskItemRecyclerViewAdapter).SelectedViewHolder == null)
            {
                return;
            }
            (ToDoRecyclerView.Adapter as SelectedTaskItemRecyclerViewAdapter).SelectedViewHolder.ItemView.Selected = false;
        }

        /// <summary>
        /// Refresh Grouped by animal task list view when an item is selected
        /// </summary>
        private void OnSelectItem(object sender, EventArgs e)
        {
            // A grid tap on the To Do tab for an animal with more than one to-do task switches to
            // the list; for example a total of 3 calls GoToListView, while a total of 1 only
            // scrolls to the selection.
            var vm = ViewModel as TasksViewModel;
            if (vm.IsGridTapped
                && vm.NavigationService.CurrentTaskTab == TaskTabs.Todo
                && vm.SelectedTask != null && vm.SelectedTask.TotalTodoByAnimal > 1)
            {
                vm.GoToListView();
            }
            else
            {
                SetScrollAction(vm);
            }
        }

        private void SetScrollAction(TasksViewModel tasksViewModel)
        {
            if (tasksViewModel.CurrentOpenTaskListViewOption == ListViewOptions.ListView)
            {
                var index = tasksViewModel.SelectedTask != null ? tasksViewModel.ToDoTasks.IndexOf(tasksViewModel.SelectedTask) : 0;

                // IndexOf returns -1 when the task is not in the collection, and in that case no
                // scroll is attempted.
                if (index != -1)
                {
                    ToDoRecyclerView.ScrollToPosition(index);
                }

                
            }
            else
            {
                var index = tasksViewModel.FirstInGroupSelected != null ? tasksViewModel.ToDoTasksFirst.IndexOf(tasksViewModel.FirstInGroupSelected) : 0;

                if (index != -1)
                {
                    ToDoRecyclerView.ScrollToPosition(index);
                }
            }
        }
        
        public override void OnDestroyView()
        {
            (ViewModel as TasksViewModel).UnSelectItemEvent -= OnUnSelectItem;
            (ViewModel as TasksViewModel).SelectItemEvent -= OnSelectItem;
            (ViewModel as TasksViewModel).GoToGridViewEvent -= OnGoToGridView;
            (ViewModel as TasksViewModel).GoToListViewEvent -= OnGoToListView;
            base.OnDestroyView();
        }

        private void OnGoToGridView(object sender, System.EventArgs args)
        {
            ToggleGridView();
        }

        private void OnGoToListView(object sender, System.EventArgs args)
        {
            ToggleGridView();
        }

        /// <summary>
        /// Applies the current view option: the cell template id is set from the option's integer
        /// value, then the matching layout manager and item source are installed and the selection
        /// is scrolled into view.
        /// </summary>
        private void ToggleGridView()
        {
            var viewmodel = ViewModel as TasksViewModel;
            var listViewOption = viewmodel.CurrentOpenTaskListViewOption;

            ((TaskAnimalCellTemplateSelector)ToDoRecyclerView.ItemTemplateSelector).ItemTemplateId = (int)listViewOption;
            if (listViewOption == ListViewOptions.ListView)
            {
                ToDoRecyclerView.SetLayoutManager(new GridLayoutManager(Context, _listColumnsNumber));
                ToDoRecyclerView.ItemsSource = viewmodel.ToDoTasks;
                var index = viewmodel.SelectedTask != null ? viewmodel.ToDoTasks.IndexOf(viewmodel.SelectedTask) : 0;

                if (index != -1)
                {
                    ToDoRecyclerView.ScrollToPosition(index);
                }

                
            }
            else
            {
                ToDoRecyclerView.SetLayoutManager(new GridLayoutManager(Context, _gridColumnsNumber));
                ToDoRecyclerView.ItemsSource = viewmodel.ToDoTasksFirst;
                var index = viewmodel.FirstInGroupSelected != null ? viewmodel.ToDoTasksFirst.IndexOf(viewmodel.FirstInGroupSelected) : 0;

                if (index != -1)
                {
                    ToDoRecyclerView.ScrollToPosition(index);
                }
            }
            // After the source or template changes, the selected row is redrawn so its highlight
            // matches the new cell; a position of -1 means nothing is selected and is skipped.
            if ((ToDoRecyclerView.Adapter as SelectedTaskItemRecyclerViewAdapter).SelectedPosition >= 0)
            {
                (ToDoRecyclerView.Adapter as SelectedTaskItemRecyclerViewAdapter).NotifyItemChanged((ToDoRecyclerView.Adapter as SelectedTaskItemRecyclerViewAdapter).SelectedPosition);
            }
        }
    }
}
