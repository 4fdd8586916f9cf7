/*
 * Care package output formats; Zip is the only defined format.
 */
namespace Dranovex.Models.Reporting
{
    public enum CarePackageOutputFormat
    {
        Undefined = 0,
        Zip = 1,
    }
}
