/*
 * Zone roles; Undefined is zero, so an unset zone reads Undefined.
 */
namespace Dranovex.Models.Ops
{
    public enum ZoneType
    {
        Undefined = 0,

        Primary = 1,

        Secondary = 2,

        SourceFarm = 3,
    }
}
