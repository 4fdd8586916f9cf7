/*
 * Adds a single-character breeding code and the breeding sire to protocol event data.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class BredEventDataDto : ProtocolEventDataDto
    {
        public char BreedingCode { get; set; }
        public SireDto BreedingSire { get; set; }
    }
}
