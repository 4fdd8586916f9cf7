/*
 * Integer day numbers for beef withdrawal, milk withdrawal and the last treatment.
 */
namespace Dranovex.Api.Shared.Models
{
    public class ProtocolDayNumberCalculationResultDto
    {
        public int BeefWithdrawalDayNumber { get; set; }
        public int MilkWithdrawalDayNumber { get; set; }

        public int LastTreatmentDayNumber { get; set; }
        
    }
}
