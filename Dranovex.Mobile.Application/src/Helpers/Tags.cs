/*
 * Six fixed log level names from Trace to Debug, each string equal to its field name; the
 * constructor does nothing.
 */
namespace Dranovex.Mobile.Application.Helpers
{
    public class Tags
    {
        public Tags()
        {
        }

        public static readonly string Trace = "Trace";
        public static readonly string Fatal = "Fatal";
        public static readonly string Error = "Error";
        public static readonly string Warning = "Warning";
        public static readonly string Info = "Info";
        public static readonly string Debug = "Debug";

    }
}
