/*
 * Builds one dairy search result row showing the dairy's name and its city and state. The texts
 * come from the DairySummaryViewModel passed in, and the row is filled once, when it is
 * constructed.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Java.Util;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.Themes.Interface;
using MvvmCross.Plugin.Color.Platforms.Android;
using View = Android.Views.View;
using Dranovex.Mobile.Application.Extensions;
using AndroidX.ConstraintLayout.Widget;

namespace Dranovex.Mobile.Android.Utilities
{
    public class DairySearchItemLayout : LinearLayout
    {
        private Context _context;
        private DairySummaryViewModel _item;
        private View _view;
        private TextView _dairyName;
        private TextView _dairyAddress;

        public DairySearchItemLayout(Context context, DairySummaryViewModel item) : base(context)
        {
            _context = context;
            Item = item;

            InitView();
        }

        /// <summary>
        /// GetView reads the texts from this property only once, during construction; assigning a
        /// new Item later changes what the property returns but not what the row shows.
        /// </summary>
        public DairySummaryViewModel Item
        {
            get { return _item; }
            set { _item = value; }
        }

        private void InitView()
        {
            _view = GetView();
            AddView(_view);
        }

        private global::Android.Views.View GetView()
        {
            var view = LayoutInflater.FromContext(_context).Inflate(Resource.Layout.DairySearchItemLayout, null);
            _dairyName = view.FindViewById<TextView>(Resource.Id.dairySearchItemDairyName);
            // Summary and Address are both read without null checks, so the view model needs both
            // set before the row is built.
            _dairyName.Text = Item.Summary.Name;
            
            _dairyAddress = view.FindViewById<TextView>(Resource.Id.dairySearchItemDairyLocation);
            _dairyAddress.Text = Item.Address.CityAndState;

            return view;
        }
    }
}
