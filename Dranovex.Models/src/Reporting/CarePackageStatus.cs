/*
 * Care package outcome; Success is zero, so it is the default.
 */
namespace Dranovex.Models.Reporting
{
    public enum CarePackageStatus
    {
        Success = 0,
        Failure = 1
    }
}
