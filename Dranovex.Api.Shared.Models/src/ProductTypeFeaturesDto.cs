/*
 * Groups one feature set per product area. Each property comes from a different models namespace,
 * and those types share the name ProductFeatures, so each is written with its full name to tell
 * them apart.
 */
using Dranovex.Models.Feed;
using Dranovex.Models.Herd;
using Dranovex.Models.Insights;
using Dranovex.Models.Ops;
using Dranovex.Models.Parlor;
using Dranovex.Models.Weigh;

namespace Dranovex.Api.Shared.Models
{
    public class ProductTypeFeaturesDto
    {
        public Dranovex.Models.Ops.ProductFeatures System { get; set; }
        public Dranovex.Models.Herd.ProductFeatures DairyComp { get; set; }
        public Dranovex.Models.Feed.ProductFeatures FeedComp { get; set; }
        public Dranovex.Models.Parlor.ProductFeatures ParlorComp { get; set; }
        public Dranovex.Models.Weigh.ProductFeatures WeighComp { get; set; }
        public Dranovex.Models.Insights.ProductFeatures Insights { get; set; }
    }
}
