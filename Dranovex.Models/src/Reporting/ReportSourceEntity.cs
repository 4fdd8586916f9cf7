namespace Dranovex.Models.Reporting
{
    /// <summary>
    /// The kind of record a report's data comes from.
    /// </summary>
    public enum ReportSourceEntity
    {
        Unknown = 0
    }
}
