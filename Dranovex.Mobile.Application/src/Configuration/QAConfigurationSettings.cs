/*
 * Supplies the QA environment's API base address, analytics tracking ID and help-page addresses as
 * fixed strings. ConfigurationResolver returns this class when CurrentEnvironment is QA.
 */
namespace Dranovex.Mobile.Application.Configuration
{
    public class QAConfigurationSettings : IConfigurationSettings
    {
        public Environment Environment => Environment.QA;

        public string ApiBaseUrl => "https://api-qa.example/api/";
        public string AnalyticsTrackingId => "<ANALYTICS_TRACKING_ID_QA>";

        /// <summary>
        /// The help addresses match the develop and staging settings; only the API base and
        /// tracking ID differ.
        /// </summary>
        public string UrlHelpWorklistsFAQs =>
            "http://docs-preview.example/Content/Platform/MobileApp/Worklists/MobLists.htm";

        public string UrlHelpEventsFAQs =>
            "http://docs-preview.example/Content/Platform/MobileApp/Events/MobEventsIntro.htm";

        public string UrlGoToHelpDocumentation =>
            "http://docs.example/Content/Platform/MobileApp/MobAppIntro.htm";
    }
}
