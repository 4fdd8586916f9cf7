/*
 * Adds to protocol event data a flag for starting a new lactation and a reproduction code.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class AbortEventDataDto : ProtocolEventDataDto
    {
        public bool StartNewLactation { get; set; }
        public ReproductionCode ReproductionCode { get; set; }
    }
}
