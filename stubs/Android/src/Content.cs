// Stand-in for Android.Content, Android.Content.PM, Android.Content.Res and Android.OS (Mono.Android is not served here):
// a context whose system services are in-memory stand-ins and whose broadcasts reach the receivers registered in this process.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Util;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string NotificationService = "notification";
        public const string LayoutInflaterService = "layout_inflater";
        public const string BluetoothService = "bluetooth";

        private static readonly Dictionary<string, object> Services = new Dictionary<string, object>
        {
            [ConnectivityService] = new Android.Net.ConnectivityManager(),
            [InputMethodService] = new Android.Views.InputMethods.InputMethodManager(),
            [NotificationService] = new Android.App.NotificationManager(),
        };
        private static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> Receivers = new List<(BroadcastReceiver, IntentFilter)>();

        public virtual Res.Resources Resources => Res.Resources.System;
        public virtual string PackageName => "com.dranovex.mobile";
        public virtual PM.PackageManager PackageManager { get; } = new PM.PackageManager();
        public virtual Context ApplicationContext => Android.App.Application.Context;

        /// <summary>
        /// Bluetooth has no entry in Services, so asking for it gives null here, whereas Android
        /// gives a BluetoothManager.
        /// </summary>
        public virtual object GetSystemService(string name) =>
            name == LayoutInflaterService ? Android.Views.LayoutInflater.FromContext(this) : Services.TryGetValue(name, out var service) ? service : null;

        public Res.TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new Res.TypedArray(set, attrs);

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (Receivers) Receivers.Add((receiver, filter));
            // The connectivity broadcast is sticky: a new receiver gets the last one at once.
            if (!filter.Actions.Contains(Android.Net.ConnectivityManager.ConnectivityAction)) return null;
            // The sticky intent is built fresh with no extras, whereas Android hands back the last
            // broadcast actually sent, extras included.
            var sticky = new Intent(Android.Net.ConnectivityManager.ConnectivityAction);
            receiver.OnReceive(this, sticky);
            return sticky;
        }

        public virtual void UnregisterReceiver(BroadcastReceiver receiver)
        {
            // Unregistering a receiver that was never registered is silently ignored, whereas
            // Android throws IllegalArgumentException.
            lock (Receivers) Receivers.RemoveAll(r => r.Receiver == receiver);
        }

        // A new start of the app (the host's) drops what the last start registered, as its process would have ended.
        public static void ForgetReceivers() { lock (Receivers) Receivers.Clear(); }

        public virtual void SendBroadcast(Intent intent)
        {
            List<BroadcastReceiver> targets;
            // Receivers run one after another inside this call, on the sender's thread, whereas
            // Android delivers broadcasts asynchronously, on the receiver's main thread by
            // default.
            lock (Receivers) targets = Receivers.Where(r => r.Filter.Actions.Contains(intent.Action)).Select(r => r.Receiver).ToList();
            foreach (var receiver in targets) receiver.OnReceive(this, intent);
        }

        public virtual void StartActivity(Intent intent) => Android.App.Activity.Launch(this, intent);

        public virtual ComponentName StartService(Intent intent)
        {
            if (intent.ComponentType == null || !typeof(Android.App.IntentService).IsAssignableFrom(intent.ComponentType)) return null;
            ((Android.App.IntentService)Activator.CreateInstance(intent.ComponentType)).Handle(intent);
            return new ComponentName();
        }
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper(Context baseContext) { BaseContext = baseContext; }
        protected ContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }
        public Context BaseContext { get; private set; }
        protected void AttachBaseContext(Context baseContext) => BaseContext = baseContext;
    }

    public class ComponentName : Java.Lang.Object { }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter() { }
        public IntentFilter(string action) { AddAction(action); }
        internal List<string> Actions { get; } = new List<string>();
        public void AddAction(string action) => Actions.Add(action);
    }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTask = 0x8000, ClearTop = 0x4000000, SingleTop = 0x20000000 }

    public class Intent : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _extras = new Dictionary<string, object>();
        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(Context packageContext, Type type) { ComponentType = type; }
        public string Action { get; set; }
        public Type ComponentType { get; set; }
        public ActivityFlags Flags { get; set; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent PutExtra(string name, string value) { _extras[name] = value; return this; }
        public Intent PutExtra(string name, Java.Lang.Object value) { _extras[name] = value; return this; }
        public string GetStringExtra(string name) => _extras.TryGetValue(name, out var v) ? v as string : null;
        public Java.Lang.Object GetParcelableExtra(string name) => _extras.TryGetValue(name, out var v) ? v as Java.Lang.Object : null;
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        public static string VersionName { get; set; } =
            typeof(PackageManager).Assembly.GetName().Version?.ToString(3) ?? "1.0.0";
        /// <summary>
        /// Any package name succeeds and flags are ignored, whereas Android throws
        /// NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags) => new PackageInfo { PackageName = packageName, VersionName = VersionName };
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources System = new Resources();
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
        public int GetDimensionPixelSize(int id) => (int)Math.Round(DisplayMetrics.ToPixels(Android.Views.LayoutResources.Value("dimen", id)));
        public string GetString(int id) => Android.Views.LayoutResources.Value("string", id);
    }

    public class TypedArray : Java.Lang.Object
    {
        private readonly IAttributeSet _set;
        private readonly int[] _attrs;
        internal TypedArray(IAttributeSet set, int[] attrs) { _set = set; _attrs = attrs; }
        public string GetString(int index)
        {
            var name = Android.Views.LayoutResources.NameOf("Attribute", _attrs[index]);
            return name == null ? null : (_set as Android.Views.XmlAttributeSet)?.Get(name);
        }
        public void Recycle() { }
    }
}

namespace Android.OS
{
    public interface IBinder { }

    public class Bundle : Java.Lang.Object
    {
        public static readonly Bundle Empty = new Bundle();
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public void PutString(string key, string value) => _values[key] = value;
        public string GetString(string key) => _values.TryGetValue(key, out var v) ? v as string : null;
    }
}
