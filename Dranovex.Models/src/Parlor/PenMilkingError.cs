/*
 * Pairs a pen milking error type with its count; the constructor sets both, and both can still be
 * changed afterwards.
 */
using Dranovex.Models.Reporting.Parlor;

namespace Dranovex.Models.Parlor
{
    public class PenMilkingError
    {
        public PenMilkingError(PenMilkingErrorType errorType, int errorCount)
        {
            ErrorType = errorType;
            ErrorCount = errorCount;
        }
        public PenMilkingErrorType ErrorType { get; set; }
        public int ErrorCount { get; set; }
    }
}
