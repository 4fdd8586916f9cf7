/*
 * Adds an optional vendor integration id to event details, satisfying
 * IVendorIntegrationEventDetails.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class TrimEventDetailsDto : BaseEventDetailsDto, IVendorIntegrationEventDetails
    {
        public ulong? VendorIntegrationId { get; set; }
    }
}
