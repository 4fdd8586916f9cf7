/*
 * Sends screen views and events to Google Analytics through the plugin's shared tracker.
 * Initialize sets the app's identity and version before calling InitTracker. Each send first
 * stamps the current UTC time on the tracker.
 */
using System;
using System.Globalization;
using Plugin.GoogleAnalytics;

namespace Dranovex.Mobile.Application.Analytics
{
    public class AppTracker
    {
        public void Initialize(string appVersion, string trackingId)
        {
            GoogleAnalytics.Current.Config.TrackingId = trackingId;
            GoogleAnalytics.Current.Config.AppId = "Dranovex.Mobile.Application";
            GoogleAnalytics.Current.Config.AppName = "DRANOVEX Platform";
            GoogleAnalytics.Current.Config.AppVersion = appVersion;
            GoogleAnalytics.Current.InitTracker();
        }

        public void TrackView(string view)
        {
            SetTimestamp();
            GoogleAnalytics.Current.Tracker.SendView(view);
        }

        public void TrackEvent(Category category, Event evt, string label)
        {
            SetTimestamp();
            // Enum member names become the category and action strings, so renaming a member
            // changes the reported values.
            GoogleAnalytics.Current.Tracker.SendEvent(category.ToString(), evt.ToString(), label);
        }

        private void SetTimestamp()
        {
            // Dimension 1 receives UTC time as yyyy-MM-ddTHH:mm:ss with no zone suffix; the
            // invariant culture keeps this format the same on every device locale.
            GoogleAnalytics.Current.Tracker.SetCustomDimension(1,
                DateTime.UtcNow.ToString("s", CultureInfo.InvariantCulture));
        }
    }
}
