using Sdk.Pendo.IO;

namespace Dranovex.Mobile.Android.Helpers
{
    /// <summary>
    /// Hands the app's analytics events (PendoEvents names) to the Pendo SDK.
    /// </summary>
    public class CustomPendoHelper
    {
        public static CustomPendoHelper Instance { get; } = new CustomPendoHelper();

        public void Track(string eventName) => Pendo.Track(eventName, null);
    }
}
