namespace Dranovex.Mobile.Application
{
    /// <summary>
    /// Fixed texts the screens show.
    /// </summary>
    public static class Constants
    {
        public const string ScanningMsg = "Scanning...";
    }
}
