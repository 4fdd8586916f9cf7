/*
 * Extends the base event details with breeding data. It holds an interval, a breeding code and an
 * optional one-character result code with their descriptions, plus sire, activity level and an
 * optional embryo id.
 */
using Dranovex.Models.Herd;
using Dranovex.Api.Shared.Extensions;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class BredEventDetailsDto : BaseEventDetailsDto
    {
        public int Interval { get; set; }
        public string BreedingCode { get; set; }
        public string BreedingCodeDescription { get; set; }
        public char? BreedingResultCode { get; set; }
        public string BreedingResultCodeDescription { get; set; }
        public SireDto Sire { get; set; }
        public int ActivityLevel { get; set; }
        public ulong? EmbryoId { get; set; }
    }
}
