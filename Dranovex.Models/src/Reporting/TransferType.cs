/*
 * Transfer states, implicitly numbered zero to five; Undefined is zero.
 */
namespace Dranovex.Models.Reporting
{
    public enum TransferType
    {
        Undefined,
        Download,
        Pending,
        InQuarantine,
        Infected,
        Upload
    }
}
