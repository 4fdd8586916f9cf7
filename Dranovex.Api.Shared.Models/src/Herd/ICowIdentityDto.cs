/*
 * Contract for a cow's identifiers: id, cow number, ISO and electronic ids, a male flag, and a
 * lactation count stored as a byte (0–255).
 */
namespace Dranovex.Api.Shared.Models.Herd {
    public interface ICowIdentityDto {
        ulong Id { get; set; }
        int CowNumber { get; set; }
        string IsoId { get; set; }
        string ElectronicId { get; set; }
        bool IsMale { get; set; }
        byte Lactation { get; set; }
    }
}
