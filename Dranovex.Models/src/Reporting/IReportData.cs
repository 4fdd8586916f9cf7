/*
 * Read-only pairing of report data of type T with its ReportSourceEntity.
 */
namespace Dranovex.Models.Reporting
{
    public interface IReportData<T>
    {
        ReportSourceEntity Entity { get; }

        T Data { get; }
    }
}
