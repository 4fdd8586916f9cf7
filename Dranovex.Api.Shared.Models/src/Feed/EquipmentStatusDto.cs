/*
 * Reports the live state of one piece of equipment. It nests a slim identification record rather
 * than the full equipment, and adds queue size, optional send and receive times, a communicating
 * flag, the previous and next loads, and export status.
 */
using System;

namespace Dranovex.Api.Shared.Models.Feed
{
    public class EquipmentStatusDto
    {
        public EquipmentIdentificationDto Equipment { get; set; }
        
        public int ItemsInQueue { get; set; }

        public DateTimeOffset? DataLastSentAt { get; set; }

        public DateTimeOffset? DataLastReceivedAt { get; set; }
        
        public bool IsCommunicating { get; set; }
        
        public LoadInformationDto PreviousLoad { get; set; }

        public LoadInformationDto NextLoad { get; set; }

        public string ExportStatus { get; set; }

        public DateTimeOffset? ExportedAt { get; set; }
    }
}
