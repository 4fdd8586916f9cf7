/*
 * Adds an embryo record to the base event details.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class TransferEventDetailsDto : BaseEventDetailsDto
    {
        public Embryo Embryo { get; set; }
    }
}
