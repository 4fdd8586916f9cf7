/*
 * Builds the fixed left part of a daily milk row: the milking label, the expected amount and the
 * average amount. The milking column takes its milking's theme color, and the whole row alternates
 * between white and grey by milking parity.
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
	public class CowCardDailyItemLayout : CowCardItemLayout
	{
		private Context _context;
		private DailyMilkViewModel _item;
		private ITheme _theme;
		private View _view;
		private TextView _dailyMilk;
		private TextView _dailyExpected;
		private TextView _dailyAverage;

		public enum DailyMilkColorMode
		{
			NotSet = 0,
			MilkingColumn = 1,
			TodayColumn = 2,
			ItemRow = 3
		}

		public CowCardDailyItemLayout(Context context, DailyMilkViewModel item, ITheme theme) : base(context)
		{
			_context = context;
			_item = item;
			_theme = theme;

			InitView();
		}

		private void InitView()
		{
			_view = GetView();
			AddView(_view);
		}

		private global::Android.Views.View GetView() 
		{
			var view = LayoutInflater.FromContext(_context).Inflate(Resource.Layout.CowcardThreeColumnsForDailyLayout, null);
			_view = view.FindViewById<View>(Resource.Id.dailyMilkCardView);

			_dailyMilk = view.FindViewById<TextView>(Resource.Id.dailyMilk);
			// Produces labels such as "#2" for milking 2.
			_dailyMilk.Text = $"{"#"}{_item.Milking}" ?? string.Empty;
            
			_dailyExpected = view.FindViewById<TextView>(Resource.Id.dailyExpected);
			// Expected and average are rounded to whole numbers by the "0" format.
			_dailyExpected.Text = $"{_item.Expected:0}" ?? string.Empty;

			_dailyAverage = view.FindViewById<TextView>(Resource.Id.dailyAverage);
			_dailyAverage.Text = $"{_item.Average:0}" ?? string.Empty;

			// The colored column is the dailyMilkCardView child, while the root row below gets the
			// alternating background.
			_view.SetBackgroundColor(GetMilkColumnColor());
			// Even milkings get White and odd ones get GreyBackgroundRows, so milking 2 shows a
			// MilkingSecond column on a white row.
			view.SetBackgroundColor(_item.Milking % 2 == 0 ? _theme.White.ToNativeColor() : _theme.GreyBackgroundRows.ToNativeColor());
			return view;
		}

		private global::Android.Graphics.Color GetMilkColumnColor()
		{
			var color = new global::Android.Graphics.Color();
			// Milkings 1 to 3 each map to their own color; every other value, including 0 and
			// anything above 3, falls to MilkingFourth.
			switch (_item.Milking)
			{
				case 1:
					color = _theme.MilkingFirst.ToNativeColor();
					break;
				case 2:
					color = _theme.MilkingSecond.ToNativeColor();
					break;
				case 3:
					color = _theme.MilkingThird.ToNativeColor();
					break;
				default:
					color = _theme.MilkingFourth.ToNativeColor();
					break;
			}

			return color;
		}
	}
}
