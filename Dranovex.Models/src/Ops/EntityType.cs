/*
 * Kinds of entity; Undefined is zero, so it is the default.
 */
namespace Dranovex.Models.Ops
{
    public enum EntityType
    {
        Undefined = 0,

        Company = 1,

        Dairy = 2,

        Zone = 3,

        User = 4,

        Feature = 5,

        OutgoingIntegration = 6
    }
}
