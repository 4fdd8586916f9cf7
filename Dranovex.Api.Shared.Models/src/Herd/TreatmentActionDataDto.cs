/*
 * Holds treatment action data: drug name and ids, lot, dose with units, administration route and
 * display text. TaskActionDataDtoConverter picks this type when a drug name or id property is
 * present.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class TreatmentActionDataDto : TaskActionDataDto
    {
        public string DrugName { get; set; }
 
        public string RegisteredDrugId { get; set; }
        
        public string AnimalytixDrugId { get; set; }

        public string Lot { get; set; }
        
        public decimal Dose { get; set; }
        
        public string Units { get; set; }

        public DrugAdministrationRoute AdministrationRoute { get; set; }

        public string DisplayValue { get; set; }
    }
}
