/*
 * Holds the product features enabled for one dairy and user, one set per product area, plus a list
 * of feature flag strings. Each area's type is named ProductFeatures, so each property qualifies
 * it by its namespace, and an alias is used for the product type.
 */
using System;
using System.Collections.Generic;
using ModelDairyProduct = Dranovex.Models.Ops.DairyProductType;

namespace Dranovex.Mobile.Data.Entities
{
    public class DairyFeatures
    {
        #region Properties

        public Guid Id { get; set; }

        public ulong DairyId { get; set; }

        public ModelDairyProduct ProductType { get; set; }

        /// <summary>
        /// Inside this class the simple name System resolves to this property rather than the
        /// System namespace, so a namespace-qualified reference here has to start with global::.
        /// </summary>
        public Models.Ops.ProductFeatures System { get; set; }

        public Models.Herd.ProductFeatures DairyComp { get; set; }

        public Models.Feed.ProductFeatures FeedComp { get; set; }

        public Models.Parlor.ProductFeatures ParlorComp { get; set; }

        public Models.Weigh.ProductFeatures WeighComp { get; set; }

        public Models.Insights.ProductFeatures Insights { get; set; }

        public IList<string> FeatureFlags { get; set; }

        public ulong UserId { get; set; }

        #endregion Properties
    }
}
