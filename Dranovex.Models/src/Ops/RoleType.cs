/*
 * Role origin: system generated (zero, the default) or user generated.
 */
namespace Dranovex.Models.Ops
{
    public enum RoleType
    {
        SystemGenerated = 0,
        UserGenerated = 1
    }
}
