using System;
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Data.Entities
{
    /// <summary>
    /// An event entered on the phone for one cow, queued until it is sent to the server.
    /// </summary>
    public class EventChangeData
    {
        public int Id { get; set; }

        public ulong DairyId { get; set; }

        public ulong DairyCowId { get; set; }

        public ulong UserId { get; set; }

        public string DisplayId { get; set; }

        public int EventCode { get; set; }

        public StandardEventCode? StandardEventCode { get; set; }

        /// <summary>
        /// Position of the entry in its batch.
        /// </summary>
        public int EventIndex { get; set; }

        public DateTimeOffset EventDate { get; set; }

        public List<ItemChangeData> Items { get; set; }

        public ProtocolChangeData Protocol { get; set; }

        public int ProtocolNumber { get; set; }

        public ulong EmbryoId { get; set; }

        public int CowLactation { get; set; }

        public DateTimeOffset? DryDate { get; set; }

        public ChangeStatus Status { get; set; }

        public bool ReadyToProcess { get; set; }
    }

    /// <summary>
    /// An event entered from a vet or hospital worklist.
    /// </summary>
    public class EventChangeDataVetlist : EventChangeData
    {
        public ulong WorklistId { get; set; }

        public ulong ResponsibleId { get; set; }
    }

    /// <summary>
    /// The events of a herd change.
    /// </summary>
    public class EventsChangeData
    {
        public List<Dranovex.Models.Herd.DataEntry.EventChangeData> Events { get; set; }
    }
}
