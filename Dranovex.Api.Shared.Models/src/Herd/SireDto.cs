/*
 * A sire's record: id, default text, name, ISO id, breed and stud code, plus an optional bull id.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class SireDto
    {
        public ulong Id { get; set; }
        public string SireDefault { get; set; }
        public string SireName { get; set; }
        public string IsoId { get; set; }
        public string Breed { get; set; }
        public int StudCode { get; set; }
        public ulong? BullId { get; set; }
    }
}
