/*
 * Report value types; Integer is zero, so it is the default.
 */
namespace Dranovex.Models.Reporting
{
    public enum ReportValueType
    {
        Integer = 0,
        Float = 1,
        String = 2,
        Date = 3,
        DateTime = 4,
        Boolean = 5
    }
}
