/*
 * Outgoing activity integrations; Smaxtec follows Undefined and so takes value one.
 */
namespace Dranovex.Models.Ops
{
    public enum ActivityOutgoingIntegration
    {
        Undefined = 0,
        Smaxtec
    }
}
