/*
 * Eight pages, each tied to one view model type through MvxFragment, build their view the same
 * way. Each calls the base OnCreateView, then inflates its own layout through the binding inflater
 * so that the layout's bindings attach to that view model. Only the dairies page adds behaviour in
 * code, wiring a swipe gesture on its list to its view model.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;

namespace Dranovex.Mobile.Android.Fragments
{
    /// <summary>
    /// The pages MorpheusViewPager shows: each inflates its layout bound to its view model (the bindings are in the layout).
    /// </summary>
    public class DairiesFragment : MvxFragment<DairiesViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base call runs the MvvmCross setup for the fragment; the view it returns is
            // discarded because the bound layout below is returned instead.
            base.OnCreateView(inflater, container, savedInstanceState);
            // A null parent means the inflater attaches the view to nothing; the fragment returns
            // it and Android adds it to the container.
            var view = this.BindingInflate(Resource.Layout.fragment_dairies, null);
            // A swipe on a dairy runs the view model's leave action on it.
            var list = view.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.dairies_list);
            // The callback gets the same RecyclerView the helper attaches to, so both must name
            // this list. LeaveDairyAction is read once here, so ViewModel must already be set, and
            // a later replacement of that action is not picked up.
            new AndroidX.RecyclerView.Widget.ItemTouchHelper(new Utilities.SwipeHelperCallback<DairySummaryViewModel>(Context, list, null, Resource.Layout.item_swipe, ViewModel.LeaveDairyAction)).AttachToRecyclerView(list);
            return view;
        }
    }

    public class DairySearchFragment : MvxFragment<DairySearchViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_dairy_search, null);
        }
    }

    public class UsersFragment : MvxFragment<UsersViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_users, null);
        }
    }

    /// <summary>
    /// The credentials page is bound to LoginViewModel, not to a view model of its own name.
    /// </summary>
    public class CredentialsFragment : MvxFragment<LoginViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_credentials, null);
        }
    }

    public class HomeFragment : MvxFragment<HomeViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_home, null);
        }
    }

    public class WorklistsFragment : MvxFragment<WorklistsViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_worklists, null);
        }
    }

    public class BatchEntryFragment : MvxFragment<BatchEntryViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_batch_entry, null);
        }
    }

    /// <summary>
    /// The "more" page is bound to OptionsViewModel.
    /// </summary>
    public class MoreFragment : MvxFragment<OptionsViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_more, null);
        }
    }
}
