/*
 * Country format for an EID: numeric, or ISO two- or three-letter code.
 */
namespace Dranovex.Models.Ops
{
    public enum EidCountryFormat
    {
        Numeric = 1,
        Iso2 = 2,
        Iso3 = 3
    }
}
