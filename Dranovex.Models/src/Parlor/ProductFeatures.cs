/*
 * Parlor feature settings for parlors, pen milkings and dashboards; FeatureData.ParlorComp holds
 * this type.
 */
using Dranovex.Models.Ops;

namespace Dranovex.Models.Parlor
{
    public class ProductFeatures
    {
        public ProductFeature Parlors { get; set; }
        public ProductFeature PenMilkings { get; set; }
        public ProductFeature Dashboards { get; set; }
    }
}
