/*
 * Partner integration direction; Incoming is zero, so it is the default.
 */
namespace Dranovex.Models.Ops
{
    public enum PartnerIntegrationType
    {
        Incoming = 0,
        Outgoing = 1
    }
}
