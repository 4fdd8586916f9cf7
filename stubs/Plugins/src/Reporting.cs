// Stand-ins for Plugin.GoogleAnalytics and Microsoft.AppCenter.Crashes (not served here): nothing is sent anywhere;
// each hit and each tracked error is kept in memory and raised as an event so a host can print it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Plugin.GoogleAnalytics
{
    public sealed class GoogleAnalytics
    {
        public static GoogleAnalytics Current { get; } = new GoogleAnalytics();
        public TrackerConfig Config { get; } = new TrackerConfig();
        public Tracker Tracker { get; private set; }
        public void InitTracker() => Tracker = new Tracker(Config);
    }

    public sealed class TrackerConfig
    {
        public string TrackingId { get; set; }
        public string AppId { get; set; }
        public string AppName { get; set; }
        public string AppVersion { get; set; }
    }

    public sealed class Tracker
    {
        private readonly TrackerConfig _config;
        private readonly Dictionary<int, string> _dimensions = new Dictionary<int, string>();
        internal Tracker(TrackerConfig config) { _config = config; }
        public List<string> Hits { get; } = new List<string>();
        public static event Action<string> HitSent;
        public void SetCustomDimension(int index, string value) => _dimensions[index] = value;
        public void SendView(string screenName) => Send($"view {screenName}");
        public void SendEvent(string category, string action, string label) => Send($"event {category}/{action}/{label}");

        private void Send(string hit)
        {
            var line = $"[{_config.TrackingId} {_config.AppName} {_config.AppVersion}] {hit}" + string.Concat(_dimensions.Select(d => $" cd{d.Key}={d.Value}"));
            Hits.Add(line);
            HitSent?.Invoke(line);
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public delegate IEnumerable<ErrorAttachmentLog> GetErrorAttachmentsCallback(ErrorReport report);

    public class ErrorReport
    {
        public ErrorReport(Exception exception) { Exception = exception; }
        public Exception Exception { get; }
    }

    public class ErrorAttachmentLog
    {
        public string FileName { get; private set; }
        public string Text { get; private set; }
        public static ErrorAttachmentLog AttachmentWithText(string text, string fileName) => new ErrorAttachmentLog { Text = text, FileName = fileName };
        public override string ToString() => $"{FileName}: {Text}";
    }

    public sealed class TrackedError
    {
        internal TrackedError(Exception exception, IDictionary<string, string> properties, IReadOnlyList<ErrorAttachmentLog> attachments)
        {
            Exception = exception;
            Properties = properties ?? new Dictionary<string, string>();
            Attachments = attachments;
        }
        public Exception Exception { get; }
        public IDictionary<string, string> Properties { get; }
        public IReadOnlyList<ErrorAttachmentLog> Attachments { get; }
        public override string ToString() =>
            $"{Exception.GetType().Name}: {Exception.Message}" + string.Concat(Properties.Select(p => $"\n  {p.Key} = {p.Value}")) + string.Concat(Attachments.Select(a => $"\n  attachment {a}"));
    }

    public static class Crashes
    {
        public static GetErrorAttachmentsCallback GetErrorAttachments { get; set; }
        public static List<TrackedError> Tracked { get; } = new List<TrackedError>();
        public static event Action<TrackedError> ErrorTracked;

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params ErrorAttachmentLog[] attachments)
        {
            var error = new TrackedError(exception, properties, attachments ?? Array.Empty<ErrorAttachmentLog>());
            lock (Tracked) Tracked.Add(error);
            ErrorTracked?.Invoke(error);
        }

        public static void ReportCrash(Exception exception)
        {
            // ReportCrash runs the GetErrorAttachments callback at once and records the exception
            // with a Crash property; App Center's Crashes calls that callback while it processes a
            // crash report after the app starts again.
            var attachments = GetErrorAttachments?.Invoke(new ErrorReport(exception))?.ToArray();
            TrackError(exception, new Dictionary<string, string> { ["Crash"] = "true" }, attachments);
        }
    }
}

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode { SystemPreferred = 0, External = 1 }

    public static class Browser
    {
        public static List<Uri> Opened { get; } = new List<Uri>();
        public static event Action<Uri> OpenRequested;
        public static System.Threading.Tasks.Task OpenAsync(string uri) => OpenAsync(new Uri(uri), BrowserLaunchMode.SystemPreferred);
        public static System.Threading.Tasks.Task OpenAsync(Uri uri) => OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
        public static System.Threading.Tasks.Task<bool> OpenAsync(string uri, BrowserLaunchMode launchMode) => OpenAsync(new Uri(uri), launchMode);

        /// <summary>
        /// Nothing is launched here: the address is only recorded and raised as an event, and the
        /// task always completes with true, whereas Xamarin.Essentials opens it in a browser.
        /// </summary>
        public static System.Threading.Tasks.Task<bool> OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            lock (Opened) Opened.Add(uri);
            OpenRequested?.Invoke(uri);
            return System.Threading.Tasks.Task.FromResult(true);
        }
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _name;
        private DevicePlatform(string name) { _name = name; }
        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        public bool Equals(DevicePlatform other) => _name == other._name;
        public override bool Equals(object obj) => obj is DevicePlatform p && Equals(p);
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
        public override string ToString() => _name ?? "Unknown";
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// Always Android in this stub, unlike Xamarin.Essentials, which reports the platform the
        /// app runs on.
        /// </summary>
        public static DevicePlatform Platform => DevicePlatform.Android;
    }
}
