/*
 * Single-bit statuses; EnabledMask (0x3F) covers all but Disabled, VisibleMask (0x1E) covers
 * InBeta through ReleasedSelfService.
 */
namespace Dranovex.Models.Ops
{
    public enum OutgoingIntegrationStatus
    {
        Created = 1,
        InBeta = 1 << 1,
        Upcoming = 1 << 2,
        ReleasedRequiresSupport = 1 << 3,
        ReleasedSelfService = 1 << 4,
        Invisible = 1 << 5,
        Disabled = 1 << 6,
        EnabledMask = 0x3F,
        VisibleMask = 0x1E
    }
}
