/*
 * Describes one drug usage on a cow. It joins the cow's ids, number and pen with the triggering
 * event, protocol and usage status, and the drug's name, ids, lot, dose, units and route.
 */
using System;
using Newtonsoft.Json;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DrugUsageDto
    {
        public ulong DairyCowId { get; set; }
        public ulong OnPremiseId { get; set;}
        public int CowNumber { get; set; }
        public ushort PenNumber { get; set; }
        public ushort? TechnicianNumber { get; set; }
        public DateTimeOffset EventDate { get; set; }
        public string EventRemark { get; set; }
        public byte EventCode { get; set; }
        public StandardEventCode? StandardEventCode { get; set; }
        public int ProtocolNumber { get; set; }
        public ulong UsageId { get; set; }
        public DateTimeOffset UsageDate { get; set; }
        public ActionStatus UsageStatus { get; set; }
        public string DrugName { get; set; }
        public string RegisteredDrugId { get; set; }
        public string AnimalytixDrugId { get; set; }
        public string Lot { get; set; }
        public decimal Dose { get; set; }
        public string Units { get; set; }
        public DrugAdministrationRoute AdministrationRoute { get; set; }
        /// <summary>
        /// JsonProperty makes Newtonsoft.Json read and write PremiseId under the JSON name
        /// "premise" rather than the property name.
        /// </summary>
        [JsonProperty("premise")]
        public string PremiseId { get; set; }
    }
}
