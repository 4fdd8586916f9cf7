/*
 * Defines the common shape of a cow event: identity and timestamps through the entity interfaces,
 * the event code and names, the animal's days in milk, age, lactation, pen and responsible
 * technician at the event, and a details object.
 */
using System;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Herd;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class BaseCowEventDto : IEntity, ICreateableEntity, IUpdateableEntity
    {
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset EventDate { get; set; }
        public int EventCode { get; set; }
        public StandardEventCode? StandardEventCode { get; set; }
        /// <summary>
        /// EventDetailsConverter reads and writes this property in place of Newtonsoft's default
        /// handling of the declared BaseEventDetailsDto type.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(EventDetailsConverter))]
        public BaseEventDetailsDto EventDetails { get; set; }
        public string Name { get; set; }
        public string EventName { get; set; }
        public string Remark { get; set; }
        public int DaysInMilk { get; set; }
        public int AgeInDays { get; set; }
        public int Lactation { get; set; }
        public PenSummaryDto Pen { get; set; }
        public DairyTechnicianDto Responsible { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
    }
}
