/*
 * Turns visibility changes on this progress bar into a 200 ms fade of its parent container, so the
 * parent acts as an overlay that appears and disappears with the spinner. The animation runs only
 * when the parent's visibility actually changes, and the bar's own visibility is always set
 * afterwards.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using MvvmCross.Commands;
using System;

namespace Dranovex.Mobile.Android.Utilities
{
    public class MorpheusProgressBar : ProgressBar
    {
        public MorpheusProgressBar(Context context) : base(context)
        {
        }

        public MorpheusProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public MorpheusProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public MorpheusProgressBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public override ViewStates Visibility
        {
            set
            {
                // Animating runs before base.Visibility is set, so the parent checks see the state
                // from before the change.
                if (value == ViewStates.Visible)
                {
                    AnimateShow();
                }
                else
                {
                    AnimateHide();
                }

                base.Visibility = value;
            }
            get => base.Visibility;
        }

        protected MorpheusProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void AnimateShow()
        {
            // This needs a View parent and skips a parent that is already visible, so repeated
            // show calls do not restart the fade.
            if (!(Parent is View parentView) || parentView.Visibility == ViewStates.Visible)
                return;

            parentView.StartAnimation(new AlphaAnimation(0f, 1f) { Duration = 200 });

            // BringToFront draws the overlay above its siblings, and setting Clickable lets it
            // take taps so they do not reach the views behind it.
            parentView.BringToFront();
            parentView.Clickable = true;
            parentView.Visibility = ViewStates.Visible;
        }

        private void AnimateHide()
        {
            if (!(Parent is View parentView) || parentView.Visibility != ViewStates.Visible)
                return;

            parentView.StartAnimation(new AlphaAnimation(1f, 0f) { Duration = 200 });
            // Invisible keeps the parent's layout space, so hiding the overlay does not shift the
            // other views.
            parentView.Visibility = ViewStates.Invisible;
        }
    }
}
