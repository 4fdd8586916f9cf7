/*
 * Groups the insight features under one object, each as an Ops.ProductFeature holding nullable
 * CRUD flags, access levels and limits.
 */
namespace Dranovex.Models.Insights
{
    public class ProductFeatures
    {
        public Ops.ProductFeature HerdInventory { get; set; }
        public Ops.ProductFeature HerdHealthSummary { get; set; }
        public Ops.ProductFeature ConceptionAnalysis { get; set; }
        public Ops.ProductFeature ProtocolCompliance { get; set; }
    }
}
