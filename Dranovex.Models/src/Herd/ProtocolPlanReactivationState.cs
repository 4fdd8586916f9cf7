/*
 * Results of checking whether a protocol plan can reactivate; Undefined is 0.
 */
namespace Dranovex.Models.Herd
{
    public enum ProtocolPlanReactivationState
    {
        Undefined,
        CanReactivate,
        ExistingCancelledRequiredTasks,
        MissingPendingTasks,
        ActiveProtocol
    }
}
