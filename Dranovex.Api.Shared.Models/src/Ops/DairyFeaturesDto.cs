/*
 * Bundles a dairy's product type with one feature set per product area, plus a list of feature
 * flag names. Several areas each define a type named ProductFeatures, so the aliases above give
 * each one its own name and the properties below can use them together.
 */
using System.Collections.Generic;
using Dranovex.Models.Ops;
using OpsProductFeatures = Dranovex.Models.Ops.ProductFeatures;
using DranovexModelsHerd = Dranovex.Models.Herd;
using FeedProductFeatures = Dranovex.Models.Feed.ProductFeatures;
using ParlorProductFeatures = Dranovex.Models.Parlor.ProductFeatures;
using WeighProductFeatures = Dranovex.Models.Weigh.ProductFeatures;
using InsightsProductFeatures = Dranovex.Models.Insights.ProductFeatures;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyFeaturesDto
    {
        public DairyProductType ProductType { get; set; }
        public OpsProductFeatures System { get; set; }
        /// <summary>
        /// Reaches its ProductFeatures type through the Herd namespace alias rather than a type
        /// alias.
        /// </summary>
        public DranovexModelsHerd.ProductFeatures DairyComp { get; set; }
        public FeedProductFeatures FeedComp { get; set; }
        public ParlorProductFeatures ParlorComp { get; set; }
        public WeighProductFeatures WeighComp { get; set; }
        public InsightsProductFeatures Insights { get; set; }
        public IList<string> FeatureFlags { get; set; }
    }
}
