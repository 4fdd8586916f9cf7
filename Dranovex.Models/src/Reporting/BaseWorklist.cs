using System;
using Dranovex.Models.Herd;

namespace Dranovex.Models.Reporting
{
    /// <summary>
    /// What every worklist holds: its name, command, type, date and to-do count.
    /// </summary>
    public class BaseWorklist
    {
        public ulong Id { get; set; }

        public ulong DairyId { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public string ListName { get; set; }

        public string ListDescription { get; set; }

        public string ListCommand { get; set; }

        public WorklistType ListType { get; set; }

        public DateTimeOffset ListDate { get; set; }

        public string OnDoneCommand { get; set; }

        public string PostProcessCommand { get; set; }

        public int TodoCount { get; set; }
    }

    /// <summary>
    /// A worklist with the counts of its changes and its status.
    /// </summary>
    public class BaseWorklistSummary : BaseWorklist
    {
        public int OpenChangeCount { get; set; }

        public int ClosedChangeCount { get; set; }

        public int DeliveredChangeCount { get; set; }

        public DateTimeOffset? LastChange { get; set; }

        public WorklistStatus ListStatus { get; set; }
    }

    /// <summary>
    /// One item column of a worklist.
    /// </summary>
    public class WorklistItem
    {
        public int ItemNumber { get; set; }

        public string ItemName { get; set; }

        public int ItemType { get; set; }

        public string ItemDescription { get; set; }
    }
}
