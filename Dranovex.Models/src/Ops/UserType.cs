/*
 * User kinds in two ranges: DairyOwner to DairyStaff from 1, Veterinarian onward from 100.
 */
namespace Dranovex.Models.Ops
{
    public enum UserType
    {
        Undefined = 0,
        DairyOwner = 1,
        Herdsman = 2,
        DairyStaff = 3,
        Veterinarian = 100,
        Nutritionist = 101,
        Breeder = 102,
        HoofTrimmer = 103,
        MilkTester = 104
    }
}
