using Sdk.Pendo.IO;

namespace Dranovex.Mobile.Android.Helpers
{
    // Hands the app's analytics events (PendoEvents names) to the Pendo SDK.
    public class CustomPendoHelper
    {
        public static CustomPendoHelper Instance { get; } = new CustomPendoHelper();

        public void Track(string eventName) => Pendo.Track(eventName, null);
    }
}
