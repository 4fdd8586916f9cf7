/*
 * Product integration categories, numbered zero to eight; ActivityAndHeatMonitoring is zero and so
 * the default value.
 */
namespace Dranovex.Models.Ops
{
    public enum ProductIntegrationCategory
    {
        ActivityAndHeatMonitoring = 0,
        HealthMonitoring = 1,
        BreedingAndGenetics = 2,
        MilkQualityAndProcessing = 3,
        DailyMilkAndParlor = 4,
        MedicineManagement = 5,
        HerdAnalytics = 6,
        FeedManagement = 7,
        CalfManagement = 8
    }
}
