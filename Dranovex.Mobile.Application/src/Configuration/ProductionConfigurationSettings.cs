/*
 * Supplies the production values for the app's configuration settings: the environment, API base
 * address, analytics id and help documentation links.
 */
namespace Dranovex.Mobile.Application.Configuration
{
    /// <summary>
    /// Production uses live documentation for every help link.
    /// </summary>
    public class ProductionConfigurationSettings : IConfigurationSettings
    {
        public Environment Environment => Environment.Production;

        /// <summary>
        /// When the DRANOVEX_API_URL environment variable is set, its value overrides the built-in
        /// API address; if it is unset, the default is used.
        /// </summary>
        public string ApiBaseUrl => global::System.Environment.GetEnvironmentVariable("DRANOVEX_API_URL") ?? "https://api.example/api/";
        public string AnalyticsTrackingId => "<ANALYTICS_TRACKING_ID_PRODUCTION>";

        public string UrlHelpWorklistsFAQs =>
            "http://docs.example/Content/Platform/MobileApp/Worklists/MobLists.htm";

        public string UrlHelpEventsFAQs =>
            "http://docs.example/Content/Platform/MobileApp/Events/MobEventsIntro.htm";

        public string UrlGoToHelpDocumentation =>
            "http://docs.example/Content/Platform/MobileApp/MobAppIntro.htm";
    }
}
