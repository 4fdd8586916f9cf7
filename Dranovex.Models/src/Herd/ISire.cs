/*
 * Sire record built on IEntity; BullId is nullable, so a sire may lack a bull id.
 */
using Dranovex.Models.Interfaces;

namespace Dranovex.Models.Herd
{
    public interface ISire : IEntity
    {
        string SireDefault { get; set; }
        string SireName { get; set; }
        string IsoId { get; set; }
        string Breed { get; set; }
        int StudCode { get; set; }
        ulong? BullId { get; set; }
    }
}
