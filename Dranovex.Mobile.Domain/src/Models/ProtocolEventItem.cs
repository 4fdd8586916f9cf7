/*
 * Settable model for one protocol event entry. It holds the event's date, names and remark, day
 * progress through DaysSummary and CurrentDay, an enabled flag, status, detail definitions and the
 * sounds to play. All members are plain properties with no logic.
 */
using System;
using System.Collections.Generic;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Domain.Models
{
    public class ProtocolEventItem
    {
        public DateTimeOffset Date { get; set; }

        public string EventName { get; set; }

        public string TechnicianName { get; set; }

        public string ProtocolName { get; set; }

        public string Remark { get; set; }

        public string DaysSummary { get; set; }

        public int CurrentDay { get; set; }

        public bool IsEnabled { get; set; }

        public IList<ProtocolDetailsDefinition> Details { get; set; }

        public ProtocolStatus ProtocolStatus { get; set; }

        public IList<HospitalListSounds> SoundsToReproduce { get; set; }
    }
}
