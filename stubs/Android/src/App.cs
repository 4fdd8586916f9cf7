// Stand-in for Android.App (Mono.Android is not served here): activities run in-process on a plain stack (StartActivity
// creates the activity and runs OnCreate/OnStart/OnResume, Finish pops it); dialogs and notifications go to HostLog.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)] public sealed class ServiceAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class BroadcastReceiverAttribute : Attribute { public bool Enabled { get; set; } = true; }

    public class Application : ContextWrapper
    {
        private static Context _context;
        public Application() : base((Context)null) { }
        protected Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public static Context Context
        {
            get => _context ??= new Application();
            set => _context = value;
        }
        public override Context ApplicationContext => Context;
        public virtual void OnCreate() { }
    }

    public class Activity : ContextWrapper
    {
        private static readonly List<Activity> Stack = new List<Activity>();
        private Window _window;

        public Activity() : base((Context)null) { }
        protected Activity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public static IReadOnlyList<Activity> Activities { get { lock (Stack) return Stack.ToList(); } }
        public static Activity Top { get { lock (Stack) return Stack.LastOrDefault(); } }
        public static event Action<Activity> Shown;

        public Intent Intent { get; set; }
        public string Title { get; set; }
        public bool IsFinishing { get; private set; }
        // Whether its launch has run OnCreate, OnStart and OnResume: a finger reaches it only then.
        public bool IsShown { get; private set; }
        public Window Window => _window ??= new Window(this);
        public MenuInflater MenuInflater { get; } = new MenuInflater();
        public LayoutInflater LayoutInflater => LayoutInflater.FromContext(this);
        public Application Application => Application.Context as Application;
        public override Context ApplicationContext => Application.Context;

        internal static void Launch(Context from, Intent intent)
        {
            if (intent.ComponentType == null || !typeof(Activity).IsAssignableFrom(intent.ComponentType))
            {
                HostLog.Write("intent", intent.Action ?? intent.ComponentType?.Name ?? "");
                return;
            }
            // Bottom first, so that, as on a phone, no cleared activity shows again on its way out.
            if (intent.Flags.HasFlag(ActivityFlags.ClearTask))
                foreach (var old in Activities) old.Finish();
            var top = Top;
            var activity = (Activity)Activator.CreateInstance(intent.ComponentType);
            activity.Intent = intent;
            activity.AttachBaseContext(Application.Context);
            var attribute = (ActivityAttribute)Attribute.GetCustomAttribute(intent.ComponentType, typeof(ActivityAttribute));
            activity.Title = attribute?.Label;
            // The covered activity only gets OnPause here and never OnStop, whereas Android also
            // stops an activity once a new one fully covers it.
            top?.OnPause();
            lock (Stack) Stack.Add(activity);
            // The whole lifecycle runs inside the StartActivity call, on the caller's thread,
            // whereas Android starts the activity asynchronously, after the caller has returned.
            activity.OnCreate(null);
            activity.OnStart();
            activity.OnResume();
            if (top != null && (Attribute.GetCustomAttribute(top.GetType(), typeof(ActivityAttribute)) as ActivityAttribute)?.NoHistory == true) top.Finish();
            activity.IsShown = true;
            Shown?.Invoke(activity);
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnBackPressed() => Finish();

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            bool wasTop;
            lock (Stack) { wasTop = Stack.LastOrDefault() == this; Stack.Remove(this); }
            if (wasTop) OnPause();
            OnStop();
            OnDestroy();
            if (wasTop) Top?.OnResume();
        }

        /// <summary>
        /// This only logs and always returns true, leaving the stack as it was, whereas Android
        /// moves the task behind others and returns false when nonRoot is false and this activity
        /// is not the root of its task.
        /// </summary>
        public bool MoveTaskToBack(bool nonRoot)
        {
            HostLog.Write("activity", $"{GetType().Name} moved to back");
            return true;
        }

        public void SetContentView(int layoutResId)
        {
            Window.Content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResId, Window.Content, true);
        }

        public void SetContentView(View view)
        {
            Window.Content.RemoveAllViews();
            Window.Content.AddView(view);
        }

        public T FindViewById<T>(int id) where T : View => Window.Content.FindViewById<T>(id);
        /// <summary>
        /// The action runs at once on the calling thread, whichever it is, whereas Android posts it
        /// to the UI thread's queue when called from another thread.
        /// </summary>
        public void RunOnUiThread(Action action) => action();
    }

    public abstract class Service : ContextWrapper
    {
        protected Service() : base((Context)null) { }
    }

    public abstract class IntentService : Service
    {
        protected IntentService(string name) { }
        protected abstract void OnHandleIntent(Intent intent);
        internal void Handle(Intent intent) => OnHandleIntent(intent);
    }

    public class Dialog : Java.Lang.Object
    {
        private static readonly List<Dialog> Open = new List<Dialog>();
        public static IReadOnlyList<Dialog> Showing { get { lock (Open) return Open.ToList(); } }
        public View ContentView { get; private set; }
        public bool IsShowing { get; private set; }
        public void SetView(View view) => ContentView = view;
        protected virtual string Describe() => ContentView?.Describe() ?? "";

        public void Show()
        {
            IsShowing = true;
            lock (Open) if (!Open.Contains(this)) Open.Add(this);
            HostLog.Write("dialog", Describe());
        }

        public void Dismiss()
        {
            IsShowing = false;
            lock (Open) Open.Remove(this);
        }
    }

    public class AlertDialog : Dialog
    {
        public string Title { get; private set; }
        public string Message { get; private set; }
        protected override string Describe() => string.Join(" | ", new[] { Title, Message, base.Describe() }.Where(s => !string.IsNullOrEmpty(s)));

        public class Builder : Java.Lang.Object
        {
            private readonly AlertDialog _dialog = new AlertDialog();
            public Builder(Context context) { }
            public Builder SetTitle(string title) { _dialog.Title = title; return this; }
            public Builder SetMessage(string message) { _dialog.Message = message; return this; }
            public AlertDialog Create() => _dialog;
        }
    }

    public class Notification : Java.Lang.Object
    {
        public string Title { get; private set; }
        public string Text { get; private set; }

        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();
            public Builder(Context context) { }
            public Builder(Context context, string channelId) { }
            public Builder SetContentTitle(string title) { _notification.Title = title; return this; }
            public Builder SetContentText(string text) { _notification.Text = text; return this; }
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Notification Build() => _notification;
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public Dictionary<int, Notification> Active { get; } = new Dictionary<int, Notification>();
        public void Notify(int id, Notification notification)
        {
            Active[id] = notification;
            HostLog.Write("notification", $"{notification.Title}: {notification.Text}");
        }
        public void Cancel(int id) => Active.Remove(id);
    }
}
