/*
 * Read model of a product feature bundle: product and domain types, a key, default texts, feature
 * data, renewal type, enabled and deleted flags, and audit times.
 */
using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class ProductFeatureBundleDto
    {
        public ulong Id { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public DairyProductType ProductType { get; set; }

        public DomainType DomainType { get; set; }

        /// <summary>
        /// Will need to have some unique string, i.e. 'com.dranovex.livestock-labels'
        /// </summary>
        public string Key { get; set; }

        public string DefaultName { get; set; }

        public string DefaultDescription { get; set; }

        public FeatureData FeatureData { get; set; }

        public RenewalType RenewalType { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsDeleted { get; set; }

        /// <summary>
        /// Shows the bundle by DefaultName only; a null DefaultName makes ToString return null.
        /// </summary>
        public override string ToString()
        {
            return DefaultName;
        }
    }
}
