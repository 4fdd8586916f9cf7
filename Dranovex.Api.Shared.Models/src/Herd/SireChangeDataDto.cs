/*
 * Sire data for a change. Id and StudCode are nullable so either can be left out, unlike in
 * SireDto.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class SireChangeDataDto
    {
        public ulong? Id { get; set; }
        public string SireDefault { get; set; }
        public string SireName { get; set; }
        public string IsoId { get; set; }
        public string Breed { get; set; }
        public int? StudCode { get; set; }
    }
}
