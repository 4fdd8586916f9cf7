/*
 * Shows a horizontal strip with the last refresh time, a refresh icon, and a warning icon once the
 * data is more than 24 hours old. Each constructor runs Initialize, which inflates the layout into
 * this view, caches the child views and can read an initial label from XML attributes. Setting
 * Timestamp updates visibility, icons, text and height together, and it formats the time with the
 * TimeZone property.
 */
using System;
using NodaTime;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dranovex.Mobile.Application;
using Dranovex.Mobile.Application.Extensions;

namespace Dranovex.Mobile.Android.Utilities
{
    [Register("MorpheusLastRefreshView")]
    public class MorpheusLastRefreshView : LinearLayout
    {
        private DateTimeOffset? _timestamp;

        public MorpheusLastRefreshView(Context context) : base(context)
        {
            Initialize(context, null);
        }

        public MorpheusLastRefreshView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public MorpheusLastRefreshView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        private void Initialize(Context context, IAttributeSet attrs)
        {
            Inflate(Context, Resource.Layout.LastRefreshView, this);

            Orientation = Orientation.Horizontal;

            TimestampTextView = FindViewById<TextView>(Resource.Id.textview_lastRefreshView_timestamp);
            WarningImageView = FindViewById<ImageView>(Resource.Id.imageview_lastRefreshView_warning);
            RefreshImageView = FindViewById<ImageView>(Resource.Id.imageview_lastRefreshView_refresh);

            if (attrs == null)
                return;

            // Reads the last_refresh_text styleable attribute as the initial label; a view built
            // in code has no attributes, so it keeps the layout's text.
            TypedArray a = context.ObtainStyledAttributes(attrs, Resource.Styleable.last_refresh_layout);
            TimestampTextView.Text = a.GetString(Resource.Styleable.last_refresh_layout_last_refresh_text);
        }

        private ISpanned GetFormattedTime(DateTimeOffset dateTime, DateTimeZone timeZone)
        {
            // A timestamp within the last five minutes shows the online message, and anything
            // older shows the formatted time: with now at 10:00, a value of 9:57 gives the online
            // text and 9:50 gives the timestamp text.
            string message = (dateTime.CompareTo(DateTimeOffset.Now.AddMinutes(-5)) > 0)
                ? LocalizedResources.Misc_Online_Data
                : string.Format(LocalizedResources.Misc_Dairy_Data_Timestamp, dateTime.ToString(timeZone, true, "", null));

            return Html.FromHtml(message);
        }

        private int? OriginalHeight { get; set; }

        /// <summary>
        /// The layout's height is captured once, the first time LayoutParameters exists, and then
        /// restored when a timestamp is present or collapsed to 1 pixel when there is none.
        /// </summary>
        private void SetViewHeight()
        {
            if (this.LayoutParameters != null)
            {
                if (!OriginalHeight.HasValue)
                {
                    OriginalHeight = this.LayoutParameters.Height;
                }
            }

            if (OriginalHeight != null)
            {
                this.LayoutParameters.Height = Timestamp.HasValue ? OriginalHeight.Value : 1;
            }
        }

        public TextView TimestampTextView { private set; get; }

        public ImageView WarningImageView { private set; get; }

        public ImageView RefreshImageView { private set; get; }

        public DateTimeOffset? Timestamp
        {
            set
            {
                _timestamp = value;
                Visibility = _timestamp.HasValue ? ViewStates.Visible : ViewStates.Invisible;

                // This is true only for a timestamp more than 24 hours old, so a value 25 hours
                // back shows the warning icon and one 23 hours back hides it.
                bool hasData = _timestamp.HasValue && DateTimeOffset.Now.Subtract(_timestamp.Value).TotalHours > 24;
                WarningImageView.Visibility = hasData ? ViewStates.Visible : ViewStates.Gone;

                RefreshImageView.Visibility = _timestamp.HasValue ? ViewStates.Visible : ViewStates.Gone;
                // TimeZone is read here, so it should be assigned before Timestamp.
                TimestampTextView.TextFormatted = _timestamp.HasValue ? GetFormattedTime(_timestamp.Value, TimeZone) : new SpannableString(string.Empty);

                SetViewHeight();
            }
            get { return _timestamp; }
        }

        public DateTimeZone TimeZone { get; set; }
    }
}
