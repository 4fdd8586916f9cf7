/*
 * Protocol plan states from Undefined at 0 to Cancelled at 4.
 */
namespace Dranovex.Models.Herd
{
    public enum ProtocolPlanStatus
    {
        Undefined,
        Open,
        Completed,
        Done,
        Cancelled,
    }
}
