/*
 * Gathers the feature sets of the system and of each product line into one object, each set typed
 * by that product's own ProductFeatures class.
 */
namespace Dranovex.Models.Ops
{
    public partial interface IFeatureData
    {
    }

    public class FeatureData : IFeatureData
    {
        public ProductFeatures System { get; set; }
        public Herd.ProductFeatures DairyComp { get; set; }
        public Feed.ProductFeatures FeedComp { get; set; }
        public Parlor.ProductFeatures ParlorComp { get; set; }
        public Weigh.ProductFeatures WeighComp { get; set; }
        public Insights.ProductFeatures Insights { get; set; }
    }
}
