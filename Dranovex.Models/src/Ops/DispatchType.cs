/*
 * Batch position of a dispatch; ContinueBatch is zero, the default.
 */
namespace Dranovex.Models.Ops
{
    public enum DispatchType
    {
        ContinueBatch = 0,
        StartBatch = 1,
        EndBatch = 2,
        SelfContainedBatch = 3,
    }
}
