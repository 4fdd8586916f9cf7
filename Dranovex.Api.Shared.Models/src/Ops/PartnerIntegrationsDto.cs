using System.Collections.Generic;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// One partner integration with its status and how many dairies are connected.
    /// </summary>
    public class PartnerIntegrationDto
    {
        public ulong Id { get; set; }

        public ulong CompanyId { get; set; }

        public string Name { get; set; }

        public PartnerIntegrationType PartnerIntegrationType { get; set; }

        public bool IsVisible { get; set; }

        /// <summary>
        /// Free text status, not an enum.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// This is so UI can know how many dairies have subscribed for N=the Partner Integration.
        /// </summary>
        public int ConnectedDairiesCount { get; set; }
    }

    /// <summary>
    /// List of partner integrations plus the total count of connected dairies.
    /// </summary>
    public class PartnerIntegrationsDto
    {
        public IList<PartnerIntegrationDto> PartnerIntegrations { get; set; }

        /// <summary>
        /// This is so UI can know how many dairies have subscribed
        /// </summary>
        public int TotalDairiesConnected { get; set; }
    }
}
