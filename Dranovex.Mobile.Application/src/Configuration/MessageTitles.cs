namespace Dranovex.Mobile.Application.Configuration
{
    /// <summary>
    /// Titles of the dialogs that report a problem.
    /// </summary>
    public static class MessageTitles
    {
        public const string SearchAndScanErrorTitle = "Search and scan";
    }
}
