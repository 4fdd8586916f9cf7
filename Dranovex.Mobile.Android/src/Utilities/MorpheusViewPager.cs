/*
 * A ViewPager that builds its fragment pages from a paged view model and can have swiping switched
 * off. A lookup table maps each view-model type to a fragment type and a localized title format.
 * Setting PagedViewModel turns the model's page types into fragment infos through that table,
 * installs an MvvmCross fragment adapter and subscribes to the model's PropertyChanged. After
 * that, CurrentPageIndex changes move the pager, and OpenTaskCount changes rebuild the adapter so
 * the titles carry the new count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using MvvmCross.Droid.Support.V4;
using Dranovex.Mobile.Android.Fragments.Tabs;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;
using static Dranovex.Mobile.Application.LocalizedResources;

namespace Dranovex.Mobile.Android.Utilities
{
    public class MorpheusViewPager : AndroidX.ViewPager.Widget.ViewPager
    {
        private const string TAG = "Tag";
        /// <summary>
        /// This is the property name that PropertyChanged events are checked against to spot
        /// task-count changes.
        /// </summary>
        private const string OpenTaskCount = nameof(CowCardViewModel.OpenTaskCount);
        /// <summary>
        /// This is the position in the adapter's fragment list whose title is compared with the
        /// newly formatted tasks title.
        /// </summary>
        private const int OpenTaskIndex = 0;
        /// <summary>
        /// Maps a page view-model type to its fragment type and to a title format that
        /// string.Format fills with a task count. Item2 with the suffix also forms the fragment
        /// tag. A page type missing from this table throws KeyNotFoundException when pages are
        /// built.
        /// </summary>
        private readonly
            Dictionary<Type, (Type, string)>
            _fragmentResolver;

        /// <summary>
        /// All three constructors fill the resolver with the same entries, so a new page type has
        /// to be added to each of them.
        /// </summary>
        public MorpheusViewPager(Context context) : base(context) => _fragmentResolver = new Dictionary<Type, (Type, string)>
        {
            { typeof(DairiesViewModel), (typeof(Fragments.DairiesFragment), Navigation_Dairy_MyDairies) },
            { typeof(DairySearchViewModel),(typeof(Fragments.DairySearchFragment), Navigation_Dairy_FindADairy) },
            { typeof(UsersViewModel), (typeof(Fragments.UsersFragment), Credential_Users) },
            { typeof(LoginViewModel), (typeof(Fragments.CredentialsFragment), Credential_Credentials) },
            { typeof(HomeViewModel), (typeof(Fragments.HomeFragment), Navigation_Home) },
            { typeof(HerdViewModel), (typeof(Fragments.HerdFragment), Navigation_Herd) },
            { typeof(WorklistsViewModel), (typeof(Fragments.WorklistsFragment), Navigation_Lists) },
            { typeof(BatchEntryViewModel), (typeof(Fragments.BatchEntryFragment), Navigation_BatchEntries) },
            { typeof(OptionsViewModel), (typeof(Fragments.MoreFragment), Navigation_More) },
            { typeof(CowItemsViewModel), (typeof(CowItemsFragment) , Navigation_Herd_Items) },
            { typeof(CowEventsViewModel), (typeof(CowEventsFragment) , Navigation_Herd_Events) },
            { typeof(CowTestDaysViewModel), (typeof(CowTestDaysFragment) , Navigation_Herd_Tests) },
            { typeof(CowPrevLactsViewModel), (typeof(CowPrevLactsFragment) , Navigation_Herd_Lacts) },
            { typeof(CowDailyViewModel), (typeof(CowDailyFragment) , Navigation_Herd_Daily) },
            { typeof(CowOpenTasksViewModel), (typeof(CowOpenTaskFragment), Navigation_Herd_Tasks) },
        };

        public MorpheusViewPager(Context context, IAttributeSet attrs) : base(context, attrs) => _fragmentResolver = new Dictionary<Type, (Type, string)>
        {
            { typeof(DairiesViewModel), (typeof(Fragments.DairiesFragment), Navigation_Dairy_MyDairies) },
            { typeof(DairySearchViewModel),(typeof(Fragments.DairySearchFragment), Navigation_Dairy_FindADairy) },
            { typeof(UsersViewModel), (typeof(Fragments.UsersFragment), Credential_Users) },
            { typeof(LoginViewModel), (typeof(Fragments.CredentialsFragment), Credential_Credentials) },
            { typeof(HomeViewModel), (typeof(Fragments.HomeFragment), Navigation_Home) },
            { typeof(HerdViewModel), (typeof(Fragments.HerdFragment), Navigation_Herd) },
            { typeof(WorklistsViewModel), (typeof(Fragments.WorklistsFragment), Navigation_Lists) },
            { typeof(BatchEntryViewModel), (typeof(Fragments.BatchEntryFragment), Navigation_BatchEntries) },
            { typeof(OptionsViewModel), (typeof(Fragments.MoreFragment), Navigation_More) },
            { typeof(CowItemsViewModel), (typeof(CowItemsFragment) , Navigation_Herd_Items) },
            { typeof(CowEventsViewModel), (typeof(CowEventsFragment) , Navigation_Herd_Events) },
            { typeof(CowTestDaysViewModel), (typeof(CowTestDaysFragment) , Navigation_Herd_Tests) },
            { typeof(CowPrevLactsViewModel), (typeof(CowPrevLactsFragment) , Navigation_Herd_Lacts) },
            { typeof(CowDailyViewModel), (typeof(CowDailyFragment) , Navigation_Herd_Daily) },
            { typeof(CowOpenTasksViewModel), (typeof(CowOpenTaskFragment), Navigation_Herd_Tasks) },
        };

        /// <summary>
        /// The Android runtime uses this constructor when it wraps an existing Java object.
        /// </summary>
        protected MorpheusViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) => _fragmentResolver = new Dictionary<Type, (Type, string)>
        {
            { typeof(DairiesViewModel), (typeof(Fragments.DairiesFragment), Navigation_Dairy_MyDairies) },
            { typeof(DairySearchViewModel),(typeof(Fragments.DairySearchFragment), Navigation_Dairy_FindADairy) },
            { typeof(UsersViewModel), (typeof(Fragments.UsersFragment), Credential_Users) },
            { typeof(LoginViewModel), (typeof(Fragments.CredentialsFragment), Credential_Credentials) },
            { typeof(HomeViewModel), (typeof(Fragments.HomeFragment), Navigation_Home) },
            { typeof(HerdViewModel), (typeof(Fragments.HerdFragment), Navigation_Herd) },
            { typeof(WorklistsViewModel), (typeof(Fragments.WorklistsFragment), Navigation_Lists) },
            { typeof(BatchEntryViewModel), (typeof(Fragments.BatchEntryFragment), Navigation_BatchEntries) },
            { typeof(OptionsViewModel), (typeof(Fragments.MoreFragment), Navigation_More) },
            { typeof(CowItemsViewModel), (typeof(CowItemsFragment) , Navigation_Herd_Items) },
            { typeof(CowEventsViewModel), (typeof(CowEventsFragment) , Navigation_Herd_Events) },
            { typeof(CowTestDaysViewModel), (typeof(CowTestDaysFragment) , Navigation_Herd_Tests) },
            { typeof(CowPrevLactsViewModel), (typeof(CowPrevLactsFragment) , Navigation_Herd_Lacts) },
            { typeof(CowDailyViewModel), (typeof(CowDailyFragment) , Navigation_Herd_Daily) },
            { typeof(CowOpenTasksViewModel), (typeof(CowOpenTaskFragment), Navigation_Herd_Tasks) },
        };

        /// <summary>
        /// When SwipingEnabled is false, both overrides return false without calling base, so the
        /// pager neither intercepts nor handles touch gestures. Because the property is an auto
        /// bool, false is its default.
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent e) => SwipingEnabled && base.OnInterceptTouchEvent(e);

        public override bool OnTouchEvent(MotionEvent e) => SwipingEnabled && base.OnTouchEvent(e);

        public bool                                  SwipingEnabled { get; set; }

        public IExtendedMvxPageViewModel             PagedViewModel
        {
            set => SetupWithPagedViewModel(value);
        }

        /// <summary>
        /// An OffscreenPageLimit of 1 keeps one page on each side of the current one alive. Titles
        /// are formatted with a count of 0 here, and the real count arrives later through
        /// OpenTaskCount changes. The fragment manager is null unless the context is a
        /// FragmentActivity. Unsubscribing before subscribing keeps a single handler when the same
        /// model is assigned again.
        /// </summary>
        private void SetupWithPagedViewModel(IExtendedMvxPageViewModel pagedViewModel)
        {
            OffscreenPageLimit = 1;
            var fragments =
                pagedViewModel.PageTypes.Select(t => new MvxViewPagerFragmentInfo(string.Format(_fragmentResolver[t].Item2, 0), _fragmentResolver[t].Item2 + TAG, _fragmentResolver[t].Item1, t));
            var fragmentManager = (Context as AndroidX.Fragment.App.FragmentActivity)?.SupportFragmentManager;
            Adapter = new MvxFragmentPagerAdapter(Context, fragmentManager, fragments);
            CurrentItem = pagedViewModel.CurrentPageIndex;

            ((System.ComponentModel.INotifyPropertyChanged)pagedViewModel).PropertyChanged -= PagedViewModelOnPropertyChanged;
            ((System.ComponentModel.INotifyPropertyChanged)pagedViewModel).PropertyChanged += PagedViewModelOnPropertyChanged;
        }

        private void PagedViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Keeps the pager in step when the model changes its page index.
            if (e.PropertyName is nameof(IExtendedMvxPageViewModel.CurrentPageIndex))
            {
                CurrentItem = ((IExtendedMvxPageViewModel)sender).CurrentPageIndex;
            }
          
            // Only OpenTaskCount changes go past this point. From here on, the sender must be a
            // CowCardViewModel that is also a paged view model, or the casts throw.
            if (e.PropertyName != OpenTaskCount) return;
            
            var openTaskCount = ((CowCardViewModel)sender).OpenTaskCount;
            // If the title at index 0 already equals the newly formatted tasks title, the adapter
            // is kept. For example, a second event with the same count of 3 returns here.
            var currentString = ((MvxFragmentPagerAdapter)Adapter).Fragments.ElementAt(OpenTaskIndex).Title;
            var newString = string.Format(_fragmentResolver[typeof(CowOpenTasksViewModel)].Item2, openTaskCount);
            if(currentString.Equals(newString))
                return;
            
            // Every title is reformatted with the new count, not only the tasks page. Formats
            // without a placeholder come out unchanged.
            var fragments =
                ((IExtendedMvxPageViewModel)sender).PageTypes.Select(t =>
                    new MvxViewPagerFragmentInfo(string.Format(_fragmentResolver[t].Item2, openTaskCount), _fragmentResolver[t].Item2 + TAG, _fragmentResolver[t].Item1, t));
            var fragmentManager = (Context as AndroidX.Fragment.App.FragmentActivity)?.SupportFragmentManager;
            // The position is saved before the adapter is replaced and restored afterwards, so the
            // pager stays on the page that was showing.
            var currentFragment = CurrentItem;
            Adapter = new MvxFragmentPagerAdapter(Context, fragmentManager, fragments);
            CurrentItem = currentFragment;
        }
    }
}
