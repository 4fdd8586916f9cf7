/*
 * A Button that shows a notification count in a badge view placed in its parent, not in itself.
 * The badge is inflated from merge_badge_layout the first time it is needed, then tagged with that
 * layout id so later lookups reuse it. It is refreshed both when NotificationCount is set and on
 * every draw. While the button has no ViewGroup parent, nothing is shown until a later draw after
 * attachment.
 */
namespace Dranovex.Mobile.Android.Extensions
{
    using global::Android.Content;
    using global::Android.Graphics;
    using global::Android.Util;
    using global::Android.Views;
    using global::Android.Widget;

    public class MorpheusButton : Button
    {
        private int _notificationCount;

        public MorpheusButton(Context context) : base(context)
        {
            // empty
        }

        public MorpheusButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // empty
        }

        public MorpheusButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            // empty
        }

        public MorpheusButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            // empty
        }

        /// <summary>
        /// Lets the Android runtime wrap an existing Java instance through its JNI handle.
        /// </summary>
        protected MorpheusButton(
            System.IntPtr javaReference,
            global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            // empty
        }

        public int NotificationCount
        {
            get => _notificationCount;
            // The badge is updated right away, without waiting for the next draw.
            set
            {
                _notificationCount = value;
                SetNotificationBadge();
            }
        }

        /// <summary>
        /// Re-syncing on draw covers counts set before the button was attached to a parent.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            SetNotificationBadge();
        }

        private void SetNotificationBadge()
        {
            if (!(Parent is ViewGroup viewGroup))
            {
                return;
            }

            // The tag lookup searches the whole parent, so one badge exists per parent group.
            // Every button under that parent reuses it.
            var view = viewGroup.FindViewWithTag(Resource.Layout.merge_badge_layout);
            if (view == null)
            {
                // The view is inflated with attachToRoot false, so it can be tagged before it is
                // added explicitly.
                view = LayoutInflater.FromContext(Context).Inflate(Resource.Layout.merge_badge_layout, viewGroup, false);
                view.Tag = Resource.Layout.merge_badge_layout;
                viewGroup.AddView(view);
            }

            var notificationCount = view.FindViewById<TextView>(Resource.Id.notificationCountTextView);
            // The count is written as a plain number, and zero shows "0". This method never hides
            // the badge.
            notificationCount.Text = NotificationCount.ToString();
        }
    }
}
