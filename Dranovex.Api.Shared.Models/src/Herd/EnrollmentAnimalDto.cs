/*
 * Lists one animal for enrollment with its numbers, breeding count, lactation and days in milk,
 * and its reproduction status as display text.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class EnrollmentAnimalDto                               
    {
        public ulong Id { get; set; }
        public int CowNumber { get; set; }
        public string DisplayCowNumber { get; set; }
        public int TimesBred { get; set; }
        public byte Lactation { get; set; }
        public int DaysInMilk { get; set; }
        public string ReproductionStatus { get; set; }
    }
}
