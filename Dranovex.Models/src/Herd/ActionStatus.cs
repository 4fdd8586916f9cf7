/*
 * Lists the status values an action can hold; Undefined is 0, the default value.
 */
namespace Dranovex.Models.Herd
{
    public enum ActionStatus
    {
        Undefined,
        ToDo,
        Completed,
        Skipped,
        Cancelled,
        Save
    }
}
