/*
 * Holds one dated event on an animal, storing its pen and responsible party as JSON strings and
 * exposing them as objects through read-only properties.
 */
using System;
using Dranovex.Api.Shared.Models.Herd;
using Newtonsoft.Json;

namespace Dranovex.Mobile.Data.Entities
{
    public class CowEvent
    {
        #region Properties

        public long Id { get; set; }

        public DateTimeOffset EventDate { get; set; }

        public int EventCode { get; set; }

        public Models.Herd.StandardEventCode? StandardEventCode { get; set; }

        public string Name { get; set; }

        public string Remark { get; set; }

        public int DaysInMilk { get; set; }

        public int Lactation { get; set; }

        public string PenJson { get; set; }

        public string ResponsibleJson { get; set; }

        public string Details { get; set; }

        /// <summary>
        /// Deserializes PenJson on every read, so each access returns a new Pen and edits to it are
        /// not written back to PenJson; null or empty JSON yields null. Responsible below works the
        /// same way.
        /// </summary>
        public Pen Pen => string.IsNullOrEmpty(PenJson) ? null : JsonConvert.DeserializeObject<Pen>(PenJson);

        public Responsible Responsible => string.IsNullOrEmpty(ResponsibleJson) ? null : JsonConvert.DeserializeObject<Responsible>(ResponsibleJson);

        public BaseEventDetailsDto EventDetails { get; set; }

        #endregion Properties
    }
}
