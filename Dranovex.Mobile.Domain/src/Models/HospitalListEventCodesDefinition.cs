/*
 * Carries a single settable array of integer event codes and has no logic.
 */
namespace Dranovex.Mobile.Domain.Models
{
    public class HospitalListEventCodesDefinition
    {
        public int[] EventCodes { get; set; }
    }
}
