/*
 * Lists the worklist's done animals in a recycler view whose adapter tracks one selected position.
 * It keeps that highlight in step with WorklistAnimalsViewModel through three events: two clear
 * the selection and one moves it to the view model's SelectedAnimal. When the view model supplies
 * an UndoDoneAction, rows can also be swiped, and the swipe callback is handed that action. The
 * ViewModel is cast to WorklistAnimalsViewModel throughout, so the fragment must be given that
 * type.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Dranovex.Mobile.Android.Adapters;
using Cheeseknife;
using Dranovex.Mobile.Application.ViewModels.Worklist;
using Dranovex.Mobile.Android.Views;
using Dranovex.Mobile.Android.Utilities;

namespace Dranovex.Mobile.Android.Fragments
{
    public class WorklistDoneAnimalFragment : MvvmCross.Droid.Support.V4.MvxFragment
    {
        [InjectView(Resource.Id.doneRecyclerView)]
        public MvxRecyclerView DoneRecyclerView { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.fragment_done_animals, null);
            Cheeseknife.Inject(this, view);

            ((DoneRecyclerView.GetItemAnimator()) as SimpleItemAnimator).SupportsChangeAnimations = false;
            DoneRecyclerView.AddItemDecoration(new DividerItemDecoration(Context, DividerItemDecoration.Vertical));
            // UnSelectItem and SelectDoneItem cast back to the SelectedItemRecyclerViewAdapter set
            // here, so those handlers depend on this assignment.
            DoneRecyclerView.Adapter = new SelectedItemRecyclerViewAdapter(BindingContext);

            (ViewModel as WorklistAnimalsViewModel).UnSelectItemEvent += OnUnSelectItem;
            (ViewModel as WorklistAnimalsViewModel).UnSelectDoneItemEvent += OnUnSelectDoneItem;
            (ViewModel as WorklistAnimalsViewModel).SelectDoneItemEvent += OnSelectDoneItem;

            // Without an UndoDoneAction, no touch helper is attached and rows cannot be swiped.
            if (((ViewModel as WorklistAnimalsViewModel) as WorklistAnimalsViewModel).UndoDoneAction != null)
            {
                var swipeToDeleteCallback = new SwipeHelperCallback<WorklistAnimalViewModel>(Context, DoneRecyclerView, null, Resource.Layout.item_swipe, ((ViewModel as WorklistAnimalsViewModel) as WorklistAnimalsViewModel).UndoDoneAction);
                var itemTouchHelper = new ItemTouchHelper(swipeToDeleteCallback);
                itemTouchHelper.AttachToRecyclerView(DoneRecyclerView);
            }

            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
        }

        void OnUnSelectItem(object sender, EventArgs e)
        {
            UnSelectItem();
        }

        void OnUnSelectDoneItem(object sender, EventArgs e)
        {
            UnSelectItem();
        }

        /// <summary>
        /// Both unselect events come here. The adapter position goes to -1, and the row view the
        /// adapter last held, if any, loses its Selected state.
        /// </summary>
        void UnSelectItem()
        {
            (DoneRecyclerView.Adapter as SelectedItemRecyclerViewAdapter).SelectedPosition = -1;
            if ((DoneRecyclerView.Adapter as SelectedItemRecyclerViewAdapter).SelectedViewHolder == null) return;
            (DoneRecyclerView.Adapter as SelectedItemRecyclerViewAdapter).SelectedViewHolder.ItemView.Selected = false;
        }

        void OnSelectDoneItem(object sender, EventArgs e)
        {
            SelectDoneItem();
        }

        void SelectDoneItem()
        {
            var animal = (ViewModel as WorklistAnimalsViewModel).SelectedAnimal;
            // IndexOf gives -1 when SelectedAnimal is not among DoneAnimals, which is the same
            // no-selection value UnSelectItem uses.
            var index = (ViewModel as WorklistAnimalsViewModel).DoneAnimals.IndexOf(animal);
            (DoneRecyclerView.Adapter as SelectedItemRecyclerViewAdapter).SelectedPosition = index;
        }
    }
}
