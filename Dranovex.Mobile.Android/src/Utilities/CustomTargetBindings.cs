/*
 * MvvmCross target bindings that let layouts bind view model values to view properties that have
 * no plain setter binding: a width in dp, enabled state with dimming, a background resource, an
 * image tint, a text colour and a bold flag. Each SetValueImpl does nothing for a null target.
 */
using Android.Graphics;
using Android.Util;
using Android.Widget;
using AndroidX.Core.Content;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Dranovex.Mobile.Android.Utilities
{
    /// <summary>
    /// "Width" in dp.
    /// </summary>
    public class TextViewWidthTargetBinding : MvxAndroidTargetBinding<TextView, int>
    {
        public TextViewWidthTargetBinding(TextView target) : base(target) { }

        /// <summary>
        /// Converts dp to pixels with the screen density and truncates; at density 2.75, 100 gives
        /// 275 px and 15 gives 41.
        /// </summary>
        protected override void SetValueImpl(TextView target, int value) =>
            target?.SetWidth((int)TypedValue.ApplyDimension(ComplexUnitType.Dip, value, target.Resources.DisplayMetrics));
    }

    /// <summary>
    /// "Enabled" of a layout and of the views in it; a disabled layout is dimmed.
    /// </summary>
    public class LinearLayoutTargetBinding : MvxAndroidTargetBinding<LinearLayout, bool>
    {
        public LinearLayoutTargetBinding(LinearLayout target) : base(target) { }

        protected override void SetValueImpl(LinearLayout target, bool value)
        {
            if (target == null) return;
            target.Enabled = value;
            target.Alpha = value ? 1f : 0.5f;
            // Only direct children are toggled, and views nested deeper keep their own state; the
            // layout's alpha already dims the whole subtree.
            for (var i = 0; i < target.ChildCount; i++)
                target.GetChildAt(i).Enabled = value;
        }
    }

    /// <summary>
    /// "CustomButton": an enabled button is opaque, a disabled one dimmed and not clickable.
    /// </summary>
    public class CustomButtonTargetBinding : MvxAndroidTargetBinding<Button, bool>
    {
        public CustomButtonTargetBinding(Button target) : base(target) { }

        protected override void SetValueImpl(Button target, bool value)
        {
            if (target == null) return;
            target.Enabled = value;
            // Clickable follows Enabled as well.
            target.Clickable = value;
            target.Alpha = value ? 1f : 0.5f;
        }
    }

    /// <summary>
    /// "Background" as a drawable resource id.
    /// </summary>
    public class TextViewBackgroundTargetBinding : MvxAndroidTargetBinding<TextView, int>
    {
        public TextViewBackgroundTargetBinding(TextView target) : base(target) { }

        protected override void SetValueImpl(TextView target, int value)
        {
            if (target == null) return;
            // 0 clears the background; any other value is loaded as a drawable with the view's
            // context.
            target.Background = value == 0 ? null : ContextCompat.GetDrawable(target.Context, value);
        }
    }

    public class ImageViewTintTargetBinding : MvxAndroidTargetBinding<ImageView, Color>
    {
        public ImageViewTintTargetBinding(ImageView target) : base(target) { }

        /// <summary>
        /// Replaces the image's colour filter with the bound colour.
        /// </summary>
        protected override void SetValueImpl(ImageView target, Color value) => target?.SetColorFilter(value);
    }

    public class TextColorBinding : MvxAndroidTargetBinding<TextView, Color>
    {
        public TextColorBinding(TextView target) : base(target) { }

        protected override void SetValueImpl(TextView target, Color value) => target?.SetTextColor(value);
    }

    /// <summary>
    /// "TextStyle": true shows the text bold.
    /// </summary>
    public class TextStyleBinding : MvxAndroidTargetBinding<TextView, bool>
    {
        public TextStyleBinding(TextView target) : base(target) { }

        /// <summary>
        /// The current typeface is kept and only its style changes.
        /// </summary>
        protected override void SetValueImpl(TextView target, bool value) =>
            target?.SetTypeface(target.Typeface, value ? TypefaceStyle.Bold : TypefaceStyle.Normal);
    }
}
