/*
 * Three MvvmCross target bindings that take a drawable resource id from the view model. Each one
 * looks up the drawable through ContextCompat with the target's own context and sets it, either as
 * a layout background or as a progress bar's drawable.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Dranovex.Mobile.Android.Utilities
{
	public class CustomLinearDrawableTargetBinding : MvxAndroidTargetBinding<LinearLayout, int>
	{
		/// <summary>
		/// The property name this binding answers to in binding expressions; the constraint layout
		/// binding below uses the same name.
		/// </summary>
		public const string BindingPropertyName = "BackgroundDrawableId";

		public CustomLinearDrawableTargetBinding(LinearLayout target) : base(target)
		{
		}

		protected override void SetValueImpl(LinearLayout target, int value)
		{
			// A null target makes the update do nothing, so a value arriving when the view is null
			// is ignored.
			if (target == null)
				return;

			target.SetBackgroundDrawable(ContextCompat.GetDrawable(target.Context, value));
		}
	}

	public class CustomConstraintLayoutDrawableTargetBinding : MvxAndroidTargetBinding<ConstraintLayout, int>
	{
		public const string BindingPropertyName = "BackgroundDrawableId";

		public CustomConstraintLayoutDrawableTargetBinding(ConstraintLayout target) : base(target)
		{
		}

		protected override void SetValueImpl(ConstraintLayout target, int value)
		{
			if (target == null)
				return;

			target.SetBackgroundDrawable(ContextCompat.GetDrawable(target.Context, value));
		}
	}

	public class CustomProgressBarDrawableTargetBinding : MvxAndroidTargetBinding<ProgressBar, int>
	{
		public const string BindingPropertyName = "ProgressDrawable";

		public CustomProgressBarDrawableTargetBinding(ProgressBar target) : base(target)
		{
		}

		protected override void SetValueImpl(ProgressBar target, int value)
		{
			if (target == null)
				return;

			// The tiled variant is used so a bitmap drawable repeats across the bar rather than
			// stretching.
			target.SetProgressDrawableTiled(ContextCompat.GetDrawable(target.Context, value));
		}
	}
}
