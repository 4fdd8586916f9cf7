/*
 * Message data reporting, for one dairy and provider, a list of worklists by name and whether each
 * one was created.
 */
using System.Collections.Generic;

namespace Dranovex.Models.Ops
{
    public class WorklistSummary
    {
        public string Name { get; set; }
        public bool IsCreated { get; set; }
    }

    public class WorklistUpdateMessage : IMessageData
    {
        public string Provider { get; set; }
        public List<WorklistSummary> Worklists { get; set; }
        public ulong DairyId { get; set; }
    }
}
