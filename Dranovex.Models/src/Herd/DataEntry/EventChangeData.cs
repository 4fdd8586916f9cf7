using System.Collections.Generic;

namespace Dranovex.Models.Herd.DataEntry
{
    /// <summary>
    /// One event entered for a cow, with its items and an optional protocol.
    /// </summary>
    public class EventChangeData
    {
        public ulong DairyCowId { get; set; }

        public ulong UserId { get; set; }

        public ulong ResponsibleId { get; set; }

        public int EventCode { get; set; }

        public StandardEventCode? StandardEventCode { get; set; }

        public IList<ItemChangeData> Items { get; set; }

        public ProtocolChangeData Protocol { get; set; }
    }
}
