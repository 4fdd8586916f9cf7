/*
 * Kinds of issue, numbered from zero with Communication first.
 */
namespace Dranovex.Models.Ops
{
    public enum IssueType
    {
        Communication = 0,
        JobsSuspended = 1,
        DataInterruption = 2
    }
}
