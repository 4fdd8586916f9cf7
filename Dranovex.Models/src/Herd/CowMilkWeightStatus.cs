/*
 * Whether a milk weight is actual, estimated or missing, fixed at 0 to 2.
 */
namespace Dranovex.Models.Herd
{
    public enum CowMilkWeightStatus
    {
        Actual = 0,
        Estimated = 1,
        Missing = 2
    }
}
