/*
 * Integration version currency; Unknown is zero, so it is the default.
 */
namespace Dranovex.Models.Ops
{
    public enum ZoneIntegrationVersionStatus
    {
        Unknown = 0,
        UpToDate = 1,
        OutOfDate = 2,
        Obsolete = 3
    }
}
