/*
 * Parlor makers numbered zero to four, unlike ZoneIntegrationType's hundreds.
 */
namespace Dranovex.Models.Parlor
{
    public enum ParlorManufacturer
    {
        TaurusUniversal = 0,
        Gea = 1,
        Delaval = 2,
        Boumatic = 3,
        Afi = 4
    }
}
