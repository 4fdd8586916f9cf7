namespace Dranovex.Models.Ops
{
    public enum ProtocolStatus
    {
        Undefined = 0,
        /// <summary>
        /// Implicit values 1 to 5; Done and OpenOrDone are for queries and are not statuses to
        /// store on a task.
        /// </summary>
        Open, // Task pending
        Completed, // Task completed successfully
        Cancelled, // Task cancelled
        Done, // Used to query for Completed or Cancelled
        OpenOrDone // Used to query for Open or Done
    }
}
