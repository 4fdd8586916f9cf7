using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Create or update body for a feature bundle of a dairy product.
    /// </summary>
    public class ProductFeatureBundleUpsertDto
    {
        public DairyProductType ProductType { get; set; }

        /// <summary>
        /// At this time, only one feature per feature product can be added
        /// </summary>
        public DomainType DomainType { get; set; }

        /// <summary>
        /// Will need to have some unique string, i.e. 'com.dranovex.sod-treatment'
        /// </summary>
        public string Key { get; set; }

        public string DefaultName { get; set; }

        public string DefaultDescription { get; set; }

        public FeatureData FeatureData { get; set; }

        /// <summary>
        /// Sets how the bundle is renewed.
        /// </summary>
        public RenewalType RenewalType { get; set; }

        public bool IsEnabled { get; set; }
    }
}
