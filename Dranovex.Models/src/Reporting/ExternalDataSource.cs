namespace Dranovex.Models.Reporting
{
    /// <summary>
    /// A data source outside the herd that a lambda report reads.
    /// </summary>
    public class ExternalDataSource
    {
    }
}
