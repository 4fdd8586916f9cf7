using Dranovex.Models.Feed;
using Dranovex.Models.Herd;
using Dranovex.Models.Insights;
using Dranovex.Models.Parlor;
using Dranovex.Models.Weigh;

namespace Dranovex.Models.Ops
{
    /// <summary>
    /// System uses the ProductFeatures type from Dranovex.Models.Ops; the others are qualified by
    /// namespace to tell apart the types that share that name.
    /// </summary>
    public partial interface IFeatureData
    {
        ProductFeatures System { get; set; }

        Herd.ProductFeatures DairyComp { get; set; }

        Feed.ProductFeatures FeedComp { get; set; }

        Parlor.ProductFeatures ParlorComp { get; set; }

        Weigh.ProductFeatures WeighComp { get; set; }

        Insights.ProductFeatures Insights { get; set; }
    }
}
