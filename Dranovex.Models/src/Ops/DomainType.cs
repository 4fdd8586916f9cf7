/*
 * Product domains, numbered from zero with General as the default.
 */
namespace Dranovex.Models.Ops
{
    public enum DomainType
    {
        General = 0,
        Herd = 1,
        Feed = 2,
        Parlor = 3
    }
}
