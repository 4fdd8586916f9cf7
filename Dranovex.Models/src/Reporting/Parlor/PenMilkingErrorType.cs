/*
 * Lists the categories of parlor milking errors counted for a pen. No member has an explicit
 * value, so each is numbered by position starting at zero.
 */
namespace Dranovex.Models.Reporting.Parlor
{
    public enum PenMilkingErrorType
    {
        TotalSteps,
        Dry,
        NotRead,
        Pedometer,
        Reattach,
        NoMilk,
        ManualID,
        EnterTwice,
        NoAttach,
        NoLetDown,
        SuspectWt,
        MilkedButSold,
        NotMilking,
        WeightTossed,
        ManualMode,
        NotFound,
        EarlyFall,
        LateReHang,
        ManualDetach,
        NoDuration,
        /// <summary>
        /// Numbering by position makes Err20 equal 20 and Err31 equal 31, which leaves
        /// TotalReattach at 32.
        /// </summary>
        Err20,
        Err21,
        Err22,
        Err23,
        Err24,
        Err25,
        Err26,
        Err27,
        Err28,
        Err29,
        Err30,
        Err31,
        TotalReattach
    }
}
