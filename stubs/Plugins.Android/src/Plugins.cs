// Stand-ins for Plugin.CurrentActivity and Fabric/Crashlytics (not served here). The current activity is the one set last,
// else the top of the in-process activity stack; Crashlytics only records that it was started.
using System.Collections.Generic;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Android.App.Activity Activity { get; set; }
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();

        private sealed class CurrentActivityImplementation : ICurrentActivity
        {
            private Android.App.Activity _activity;
            public Android.App.Activity Activity
            {
                get => _activity != null && !_activity.IsFinishing ? _activity : Android.App.Activity.Top;
                set => _activity = value;
            }
        }
    }
}

namespace Fabric
{
    public abstract class Kit { }

    public static class Fabric
    {
        public static List<Kit> Kits { get; } = new List<Kit>();
        public static void With(Android.Content.Context context, params Kit[] kits) => Kits.AddRange(kits);
    }
}

namespace Crashlytics
{
    public class Crashlytics : Fabric.Kit
    {
        public static bool HandlesManagedExceptions { get; private set; }
        public static void HandleManagedExceptions(bool handle) => HandlesManagedExceptions = handle;
    }
}
