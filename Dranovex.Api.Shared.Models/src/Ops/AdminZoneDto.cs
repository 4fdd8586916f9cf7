using System.Collections.Generic;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Data transfer object that will be used by the Admin Portal to create or update existing pens and feed pens.
    /// </summary>
    public class AdminZoneDto : ZoneDto, IDeleteableEntity
    {
        /// <summary>
        /// Flag indicating that the zone is deleted.
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Zone's integrations
        /// </summary>
        public IList<ZoneIntegrationDto> ZoneIntegrations { get; set; }
    }
}
