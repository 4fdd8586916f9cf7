/*
 * Builds one row of a cow card's daily milk grid for a single milking: a deviation figure followed
 * by eight value cells. Each cell gets its text from the view model's Values and its background
 * from GetDrawable, which draws estimated values as tinted diagonal hatching and other values as
 * solid colors that alternate by milking parity. All of the work happens once, in the constructor.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Java.Util;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.Themes.Interface;
using MvvmCross.Plugin.Color.Platforms.Android;
using View = Android.Views.View;
using Dranovex.Mobile.Application.Extensions;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.Platforms.Android;

namespace Dranovex.Mobile.Android.Utilities
{
	public class CowCardDailyItemDataLayout : CowCardItemLayout
	{
		private Context _context;
		private DailyMilkViewModel _item;
		private ITheme _theme;
		private IMvxAndroidCurrentTopActivity _topActivity;
		private View _view;
		private TextView _dailyDesviation;
		private TextView _dailyValue0;
		private TextView _dailyValue1;
		private TextView _dailyValue2;
		private TextView _dailyValue3;
		private TextView _dailyValue4;
		private TextView _dailyValue5;
		private TextView _dailyValue6;
		private TextView _dailyValue7;

		public CowCardDailyItemDataLayout(Context context, DailyMilkViewModel item, ITheme theme, IMvxAndroidCurrentTopActivity topActivity) : base(context)
		{
			_context = context;
			_item = item;
			_theme = theme;
			_topActivity = topActivity;

			InitView();
		}

		private void InitView()
		{
			// GetView first points _view at the dailyGms child so it can color it, and then this
			// line replaces it with the inflated root.
			_view = GetView();
			AddView(_view);
		}

		private global::Android.Views.View GetView()
		{
			var view = LayoutInflater.FromContext(_context).Inflate(Resource.Layout.CowcardBsBpsDaysLayout, null);
			_view = view.FindViewById<View>(Resource.Id.dailyGms);

			_dailyDesviation = view.FindViewById<TextView>(Resource.Id.dailyDeviation);
			// The "0" format rounds the deviation to a whole number, so 12.6 is shown as 13.
			_dailyDesviation.Text = $"{_item.Deviation:0}" ?? string.Empty;

			_dailyValue0 = view.FindViewById<TextView>(Resource.Id.dailyValue0);
			// Cells 0 to 7 read Values at the matching index, so Values needs at least eight
			// entries.
			_dailyValue0.Text = _item.Values[0] ?? string.Empty;
			_dailyValue0.Background = GetDrawable(0);

			_dailyValue1 = view.FindViewById<TextView>(Resource.Id.dailyValue1);
			_dailyValue1.Text = _item.Values[1] ?? string.Empty;
			_dailyValue1.Background = GetDrawable(1);

			_dailyValue2 = view.FindViewById<TextView>(Resource.Id.dailyValue2);
			_dailyValue2.Text = _item.Values[2] ?? string.Empty;
			_dailyValue2.Background = GetDrawable(2);

			_dailyValue3 = view.FindViewById<TextView>(Resource.Id.dailyValue3);
			_dailyValue3.Text = _item.Values[3] ?? string.Empty;
			_dailyValue3.Background = GetDrawable(3);

			_dailyValue4 = view.FindViewById<TextView>(Resource.Id.dailyValue4);
			_dailyValue4.Text = _item.Values[4] ?? string.Empty;
			_dailyValue4.Background = GetDrawable(4);

			_dailyValue5 = view.FindViewById<TextView>(Resource.Id.dailyValue5);
			_dailyValue5.Text = _item.Values[5] ?? string.Empty;
			_dailyValue5.Background = GetDrawable(5);

			_dailyValue6 = view.FindViewById<TextView>(Resource.Id.dailyValue6);
			_dailyValue6.Text = _item.Values[6] ?? string.Empty;
			_dailyValue6.Background = GetDrawable(6);

			_dailyValue7 = view.FindViewById<TextView>(Resource.Id.dailyValue7);
			_dailyValue7.Text = _item.Values[7] ?? string.Empty;
			_dailyValue7.Background = GetDrawable(7);

			// Even milking numbers use Loafer and odd ones use Tana, the same pair GetDrawable
			// uses for cell 0, so the first cell blends into the row.
			_view.SetBackgroundColor(_item.Milking % 2 == 0 ? _theme.Loafer.ToNativeColor() : _theme.Tana.ToNativeColor());
			return view;
		}

		private Drawable GetDrawable(int index)
		{
			// Estimated values use a hatched pattern so they stand out from measured ones.
			if (_item.IsEstimated(index))
			{
				// The bitmap is decoded with the current top activity's resources, not with
				// _context.
				var bitmap = BitmapFactory.DecodeResource(_topActivity.Activity.Resources, Resource.Drawable.background_diagonal_lines);
				var drawable = new BitmapDrawable(_topActivity.Activity.Resources, bitmap);
				// Android drawable alpha runs from 0 to 255, so 50 makes the hatching faint.
				drawable.SetAlpha(50);

				// The tint matches the column color CowCardDailyItemLayout uses for the same
				// milking; milking 1 to 3 each have their own color, and every other number uses
				// MilkingFourth.
				switch (_item.Milking)
				{
					case 1:
						drawable.SetTint((int)_theme.MilkingFirst.ToNativeColor());
						break;
					case 2:
						drawable.SetTint((int)_theme.MilkingSecond.ToNativeColor());
						break;
					case 3:
						drawable.SetTint((int)_theme.MilkingThird.ToNativeColor());
						break;
					default:
						drawable.SetTint((int)_theme.MilkingFourth.ToNativeColor());
						break;
				}

				return drawable;
			}
			else
			{
				Drawable drawble = new ColorDrawable(Color.White);
				// For milking 2, cell 0 gets Loafer and cells 1 to 7 get White; for milking 3,
				// cell 0 gets Tana and the rest get GreyBackgroundRows.
				var color = index == 0 ? _item.Milking % 2 == 0 ? _theme.Loafer.ToNativeColor() : _theme.Tana.ToNativeColor() : _item.Milking % 2 == 0 ? _theme.White.ToNativeColor() : _theme.GreyBackgroundRows.ToNativeColor();
				drawble.SetTint((int)color);
				return drawble;
			}
		}
	}
}
