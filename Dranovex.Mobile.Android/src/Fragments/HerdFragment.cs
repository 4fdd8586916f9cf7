/*
 * Shows the herd list with a search box, an animal count label, a star icon and a bar of up to
 * eight filter pills driven by HerdViewModel.IdentityFilters. OnCreateView inflates and injects
 * the views, subscribes to view model property changes and Cows collection changes, then builds
 * the pill bar once. When IdentityFilters changes, the search keyboard type is reset, every pill
 * and the star are repainted, and the pill click listeners are rebuilt. The pill lists built in
 * CustomizeFilterBar are shared by the later repaint and listener methods, so it must run before
 * they do.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Cheeseknife;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using Dranovex.Mobile.Android.Converters;
using Dranovex.Mobile.Android.Helpers;
using Dranovex.Mobile.Android.Views;
using Dranovex.Mobile.Application;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Models.Herd;
using AndroidX.Fragment.App;
using Android.App;
using System.Collections.Specialized;
using Dranovex.Mobile.Application.Helpers;

namespace Dranovex.Mobile.Android.Fragments
{
    public class HerdFragment : MvvmCross.Droid.Support.V4.MvxFragment<HerdViewModel>
    {
        [InjectView(Resource.Id.editTextSearch)]
        public EditText EditTextSearch { get; set; }
        [InjectView(Resource.Id.labelTotals)]
        public TextView LabelTotals { get; set; }
        [InjectView(Resource.Id.pill_layout1)]
        public LinearLayout PillLayout1 { get; set; }
        [InjectView(Resource.Id.pill_layout2)]
        public LinearLayout PillLayout2 { get; set; }
        [InjectView(Resource.Id.pill_layout3)]
        public LinearLayout PillLayout3 { get; set; }
        [InjectView(Resource.Id.pill_layout4)]
        public LinearLayout PillLayout4 { get; set; }
        [InjectView(Resource.Id.pill_layout5)]
        public LinearLayout PillLayout5 { get; set; }
        [InjectView(Resource.Id.pill_layout6)]
        public LinearLayout PillLayout6 { get; set; }
        [InjectView(Resource.Id.pill_layout7)]
        public LinearLayout PillLayout7 { get; set; }
        [InjectView(Resource.Id.pill_layout8)]
        public LinearLayout PillLayout8 { get; set; }
        [InjectView(Resource.Id.pillTextview1)]
        public TextView PillTextview1 { get; set; }
        [InjectView(Resource.Id.pillTextview2)]
        public TextView PillTextview2 { get; set; }
        [InjectView(Resource.Id.pillTextview3)]
        public TextView PillTextview3 { get; set; }
        [InjectView(Resource.Id.pillTextview4)]
        public TextView PillTextview4 { get; set; }
        [InjectView(Resource.Id.pillTextview5)]
        public TextView PillTextview5 { get; set; }
        [InjectView(Resource.Id.pillTextview6)]
        public TextView PillTextview6 { get; set; }
        [InjectView(Resource.Id.pillTextview7)]
        public TextView PillTextview7 { get; set; }
        [InjectView(Resource.Id.pillTextview8)]
        public TextView PillTextview8 { get; set; }
        [InjectView(Resource.Id.labelSearch)]
        public TextView LabelSearch { get; set; }
        [InjectView(Resource.Id.starImageView)]
        public ImageView StarImageView { get; set; }

        /// <summary>
        /// Joins the current and total animal counts in LabelTotals; for example, 12 and 40 give
        /// "12/40".
        /// </summary>
        private const string CountSeparator = "/";
        /// <summary>
        /// Pill containers and their labels, filled in CustomizeFilterBar and matched to
        /// IdentityFilters by position; they stay null until OnCreateView runs.
        /// </summary>
        private List<LinearLayout> _pillsViews;
        private List<TextView> _pillsTexts;
        /// <summary>
        /// Shared tracking helper instance, used to record an event when the view model reports a
        /// change of its SelectCowCommand.
        /// </summary>
        CustomPendoHelper _customPendoHelper = CustomPendoHelper.Instance;

        /// <summary>
        /// Repaints every pill background from its filter's IsSelected. Indexes _pillsViews by
        /// filter position and, like CustomizeFilterBar, skips filters past the eighth pill.
        /// </summary>
        public void ClearSelection()
        {
            int index = 0;
            foreach (var layout in ViewModel.IdentityFilters)
            {
                if (index >= _pillsViews.Count)
                    break;
                _pillsViews[index].Background = layout.IsSelected ? ContextCompat.GetDrawable(Context, Resource.Drawable.button_square_green) : ContextCompat.GetDrawable(Context, Resource.Drawable.button_square);
                index += 1;
            }
        }

        /// <summary>
        /// Shows a filled star when the first identity filter is selected and an empty one
        /// otherwise, so IdentityFilters must hold at least one entry when this runs.
        /// </summary>
        public void ClearStarStatus()
        {
            StarImageView.SetImageResource(ViewModel.IdentityFilters[0].IsSelected ? Resource.Drawable.star_fill : Resource.Drawable.star_empty);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The binding context must exist before BindingInflate. Cheeseknife injection must
            // follow inflation so the pill, label and star properties are set before
            // CustomizeFilterBar and the handlers touch them.
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.fragment_herd, null);
            Cheeseknife.Inject(this, view);
            base.OnCreateView(inflater, container, savedInstanceState);

            ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
            ViewModel.Cows.CollectionChanged += Cows_CollectionChanged;
            CustomizeFilterBar();

            return view;
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectCowCommand")
            {
                _customPendoHelper.Track(PendoEvents.Event_AnimalList_Select);
            }
            if (e.PropertyName == "IdentityFilters")
            {
                // When the currently selected identifier has a numeric item type, the search box
                // takes decimal numbers; otherwise it takes plain text. Suggestions are turned off
                // either way.
                EditTextSearch.InputType = ViewModel.GetCurrentIdentifierSelected is { } selected && ((ItemType)selected.ItemType).IsNumericItemType() ? global::Android.Text.InputTypes.NumberFlagDecimal | global::Android.Text.InputTypes.TextFlagNoSuggestions | global::Android.Text.InputTypes.ClassNumber : global::Android.Text.InputTypes.ClassText | global::Android.Text.InputTypes.TextFlagNoSuggestions;
                // Pill backgrounds, the star and the click listeners all depend on which filter
                // objects IdentityFilters holds, so all three are refreshed together.
                ClearSelection();
                ClearStarStatus();
                RefreshClickListener();
            }
        }

        private void Cows_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reads CurrentAnimals and TotalAnimals from the view model rather than the event
            // arguments, so any kind of change to Cows, including a reset, rewrites the whole
            // label.
            LabelTotals.Text = ViewModel.CurrentAnimals.ToString() + CountSeparator + ViewModel.TotalAnimals.ToString();
        }

        /// <summary>
        /// Pairs each of the first eight filters with a pill by position. Each such pill is made
        /// visible, given a click listener holding that filter, bound for label text and selection
        /// color, and painted green when selected. Filters past the eighth get no pill, and pills
        /// beyond the filter count keep their layout visibility.
        /// </summary>
        void CustomizeFilterBar()
        {
            _pillsViews = new List<LinearLayout>
            {
                PillLayout1,
                PillLayout2,
                PillLayout3,
                PillLayout4,
                PillLayout5,
                PillLayout6,
                PillLayout7,
                PillLayout8
            };

            _pillsTexts = new List<TextView>
            {
                PillTextview1,
                PillTextview2,
                PillTextview3,
                PillTextview4,
                PillTextview5,
                PillTextview6,
                PillTextview7,
                PillTextview8
            };

            LabelSearch.Text = LocalizedResources.Misc_Showing;

            int viewIndex = 0;

            var set = this.CreateBindingSet<HerdFragment, HerdViewModel>();
            foreach (var filter in ViewModel.IdentityFilters)
            {
                if (viewIndex < _pillsViews.Count)
                {
                    _pillsViews[viewIndex].Visibility = global::Android.Views.ViewStates.Visible;
                    _pillsViews[viewIndex].SetOnClickListener(new OnClickPillHerdListener(ViewModel, filter, _pillsViews[viewIndex], this));
                    // Text color follows IsSelected through PillSelectedColorConverter, while the
                    // background is set directly below and later repainted by ClearSelection.
                    set.Bind(_pillsTexts[viewIndex]).For("TextColor").To(vm => vm.IdentityFilters[viewIndex].IsSelected).WithConversion<PillSelectedColorConverter>();
                    set.Bind(_pillsTexts[viewIndex]).For(v => v.Text).To(vm => vm.IdentityFilters[viewIndex].ItemDefinition.Name);
                    _pillsViews[viewIndex].Background = filter.IsSelected ? ContextCompat.GetDrawable(Context, Resource.Drawable.button_square_green) : ContextCompat.GetDrawable(Context, Resource.Drawable.button_square);
                }
                viewIndex++;
            }

            // Bindings in the set take effect only when Apply runs, after every pill has been
            // added.
            set.Apply();
            ClearStarStatus();
        }

        /// <summary>
        /// Each OnClickPillHerdListener keeps the filter object it was built with, so after
        /// IdentityFilters changes the listeners are rebuilt from the current list, again stopping
        /// at the eighth pill.
        /// </summary>
        void RefreshClickListener()
        {
            int index = 0;
            foreach (var layout in ViewModel.IdentityFilters)
            {
                if (index >= _pillsViews.Count)
                    break;
                _pillsViews[index].SetOnClickListener(new OnClickPillHerdListener(ViewModel, layout, _pillsViews[index], this));
                index += 1;
            }
        }
    }
}
