using System.Collections.Generic;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// This Data transfer object will be used by the Admin Portal to create or update existing user features.
    /// </summary>
    public class AdminUserFeatureSummaryDto
    {
        /// <summary>
        /// The feature identifier
        /// </summary>
        public ulong FeatureId { get; set; }

        /// <summary>
        /// The displayable name of the feature.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The system unique identifier of the feature.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// The underlying integration identifier.
        /// </summary>
        public ulong OutgoingIntegrationId { get; set; }

        /// <summary>
        /// The underlying integration type.
        /// </summary>
        public OutgoingIntegrationType OutgoingIntegrationType { get; set; }

        /// <summary>
        /// The underlying wearable company identifier.
        /// </summary>
        public ulong OutgoingIntegrationCompanyId { get; set; }

        /// <summary>
        /// The number of connected dairies.
        /// </summary>
        public int ConnectedDairiesCount { get; set; }

        /// <summary>
        /// The feature roles associated with this feature.
        /// </summary>
        public List<FeatureRoleDto> FeatureRoles { get; set; }
    }
}
