namespace Dranovex.Models.Herd
{
    public enum WorklistStatus
    {
        Todo = 0,
        Pending = 1,
        Queued = 2,
        Processed = 3
    }
}
