/*
 * Report source kinds; DairyCompBackup takes 4 implicitly, after ParlorWatchReport at 3.
 */
namespace Dranovex.Models.Ops
{
    public enum ReportSourceType
    {
        Undefined = 0,
        DairyCompReport = 1,
        FeedWatchReport = 2,
        ParlorWatchReport = 3,
        DairyCompBackup,
        PlatformDairyReport = 5,
        WeatherDarkSky = 6,
        KetoMonitor = 7,
        ExternalSource = 8
    }
}
