namespace Dranovex.Api.Shared.Models.Parlor.Heartbeat
{
    /// <summary>
    /// Data Transfer Object that contains information associated with parlor tasks.
    /// </summary>
    public class ParlorTaskDto
    {
        /// <summary>
        /// The name of the task
        /// </summary>
        public string TaskName { get; set; }

        /// <summary>
        /// The number of stalls that led to this task.
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// The color that we want to use when displaying this 
        /// id.
        /// </summary>
        public string Color { get; set; }
    }
}
