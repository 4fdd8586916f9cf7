/*
 * Holds one summary row of drug use per period, drug, event and protocol: cows in the protocol,
 * new cases, total amount with units, and premise. EventCode here is the nullable
 * StandardEventCode, not a raw byte code.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DrugUsageSummaryDto
    {
        public SummaryPeriod SummaryPeriod { get; set; }
        public string DrugName { get; set; }
        public string RegisteredDrugId { get; set; }
        public string AnimalytixDrugId { get; set; }
        public StandardEventCode? EventCode { get; set; }
        public string EventName { get; set; }
        public int ProtocolNumber { get; set; }
        public string ProtocolName { get; set; }
        public int NumberOfCowsInProtocol { get; set; }
        public int NumberOfNewCases { get; set; }
        public decimal UsageAmount { get; set; }
        public string Units { get; set; }
        public string PremiseId { get; set; }
    }
}
