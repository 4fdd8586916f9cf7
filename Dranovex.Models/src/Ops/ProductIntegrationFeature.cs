/*
 * Product integration feature kinds, numbered from zero with CowCardFeature first.
 */
namespace Dranovex.Models.Ops
{
    public enum ProductIntegrationFeature
    {
        CowCardFeature = 0,
        DairyComp = 1,
        DashboardWidget = 2,
        Worklists = 3
    }
}
