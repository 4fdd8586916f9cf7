/*
 * Read-only settings: the active environment, the API base address, an analytics tracking id and
 * help page addresses.
 */
namespace Dranovex.Mobile.Application.Configuration
{
    public interface IConfigurationSettings
    {
        Environment Environment { get; }
        string ApiBaseUrl { get; }
        string AnalyticsTrackingId { get; }
        string UrlHelpWorklistsFAQs { get; }
        string UrlGoToHelpDocumentation { get; }
        string UrlHelpEventsFAQs { get; }
    }
}
