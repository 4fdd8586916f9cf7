/*
 * Adds to a protocol action the drug name, two drug ids, the lot, the dose with its units and the
 * route of administration.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Data.Entities
{
    public class TreatmentActionData : ProtocolActionData
    {
        public string DrugName { get; set; }

        public string RegisteredDrugId { get; set; }

        public string AnimalytixDrugId { get; set; }

        public string Lot { get; set; }

        public decimal Dose { get; set; }

        public string Units { get; set; }

        public DrugAdministrationRoute AdministrationRoute { get; set; }
    }
}
