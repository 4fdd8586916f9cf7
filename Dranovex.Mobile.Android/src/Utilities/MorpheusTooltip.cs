/*
 * Shows a popup tooltip with an up-arrow image and one or two lines of styled text, placed against
 * the right edge of an anchor view. ShowTooltip runs the steps in order: style the text, size the
 * arrow, measure the content, take the anchor's on-screen rectangle, configure the window and show
 * it. The class is its own touch interceptor, so a touch that reaches the window closes it.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Dranovex.Mobile.Android.Utilities
{
    public class MorpheusTooltip : PopupWindow, View.IOnTouchListener
    {
        private readonly Context                     _context;
        private readonly View                        _contentView;
        private readonly ImageView                   _imageArrowUp;
        private readonly TextView                    _textTooltip;

        public MorpheusTooltip(Context context) : base(context)
        {
            _context      = context;
            _contentView  = LayoutInflater.FromContext(context).Inflate(Resource.Layout.dialog_token_box, null);
            _imageArrowUp = _contentView.FindViewById<ImageView>(Resource.Id.image_arrow_up);
            _textTooltip  = _contentView.FindViewById<TextView>(Resource.Id.text_tooltip);
        }

        /// <summary>
        /// Measuring has to come after the text and arrow are set, because MeasuredWidth depends on
        /// them. For example, an anchor at x 40, y 200, width 300 and height 100 gives right 340
        /// and bottom 300. A 200 px wide popup then goes to x = 340 - 200 = 140, lining up its
        /// right edge with the anchor's, and y = 300 - 50 + 10 = 260.
        /// </summary>
        public void ShowTooltip(View anchor, string text, string subText = "")
        {
            SetPopupText(text, subText);
            SetArrowImageParams();
            _contentView.Measure(WindowManagerLayoutParams.WrapContent, WindowManagerLayoutParams.WrapContent);
            var viewRect          = GetViewRect(anchor);
            var toolTipPos        = viewRect.Right - _contentView.MeasuredWidth;
            var toolTipPosY       = viewRect.Bottom - viewRect.Height() / 2 + 10;
            SetupPopupWindow();
            ShowAtLocation(anchor, GravityFlags.NoGravity, toolTipPos, toolTipPosY);
        }

        /// <summary>
        /// Any touch the interceptor receives dismisses the popup, and returning true consumes it.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            Dismiss();
            return true;
        }

        /// <summary>
        /// A null or empty subText takes the single-line branch. Otherwise the parts are joined by
        /// a newline, and the second spans start at text.Length + 1 so the newline stays unstyled.
        /// For example, "Ab" and "cd" give dark, larger text over 0–2 and medium, smaller text over
        /// 3–5.
        /// </summary>
        private void SetPopupText(string text, string subText)
        {
            var fontSizePrimary   = _context.Resources.GetDimensionPixelSize(Resource.Dimension.font_mini);
            var fontSizeSecondary = _context.Resources.GetDimensionPixelSize(Resource.Dimension.font_micro);

            if (!string.IsNullOrEmpty(subText))
            {
                var totalText = text + "\n" + subText;
                var formattedText = new SpannableString(totalText);
                formattedText.SetSpan(new ForegroundColorSpan(new Color(ContextCompat.GetColor(_context, Resource.Color.ionColorNeutralDarkest))), 0, text.Length, SpanTypes.ExclusiveExclusive);
                formattedText.SetSpan(new ForegroundColorSpan(new Color(ContextCompat.GetColor(_context, Resource.Color.ionColorNeutralMedium))), text.Length + 1, totalText.Length, SpanTypes.ExclusiveExclusive);
                formattedText.SetSpan(new AbsoluteSizeSpan(fontSizePrimary), 0, text.Length, SpanTypes.ExclusiveExclusive);
                formattedText.SetSpan(new AbsoluteSizeSpan(fontSizeSecondary), text.Length + 1, totalText.Length, SpanTypes.ExclusiveExclusive);
                _textTooltip.TextFormatted = formattedText;
            }
            else
            {
                var formattedText = new SpannableString(text);
                formattedText.SetSpan(new ForegroundColorSpan(new Color(ContextCompat.GetColor(_context, Resource.Color.ionColorNeutralDarkest))), 0, text.Length, SpanTypes.ExclusiveExclusive);
                formattedText.SetSpan(new AbsoluteSizeSpan(fontSizePrimary), 0, text.Length, SpanTypes.ExclusiveExclusive);
                _textTooltip.TextFormatted = formattedText;
            }
        }

        /// <summary>
        /// 25 dp is converted to pixels for the display density, for example 50 px at density 2.
        /// The 20 right margin is in raw pixels.
        /// </summary>
        private void SetArrowImageParams()
        {
            var dimension = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, _context.Resources.DisplayMetrics);
            var layoutParams = new LinearLayout.LayoutParams(dimension, dimension)
            {
                Gravity = GravityFlags.Right
            };
            layoutParams.SetMargins(0, 0, 20, 0);
            _imageArrowUp.LayoutParameters = layoutParams;
        }

        /// <summary>
        /// GetLocationOnScreen fills x then y of the top-left corner. Adding width and height gives
        /// the right and bottom edges.
        /// </summary>
        private Rect GetViewRect(View view)
        {
            var location = new int[2];
            view.GetLocationOnScreen(location);
            var left = location[0];
            var top = location[1];
            var right = location[0] + view.Width;
            var bottom = location[1] + view.Height;
            return new Rect(left, top, right, bottom);
        }

        private void SetupPopupWindow()
        {
            Touchable = true;
            Focusable = true;
            OutsideTouchable = true;
            SetTouchInterceptor(this);
            Height = WindowManagerLayoutParams.WrapContent;
            Width = WindowManagerLayoutParams.WrapContent;
            OutsideTouchable = false;
            SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            Elevation = 24f;
            ContentView = _contentView;
        }
    }
}
