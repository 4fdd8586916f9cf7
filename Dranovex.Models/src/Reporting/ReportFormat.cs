/*
 * Report output formats; Csv is zero, so it is the default.
 */
namespace Dranovex.Models.Reporting
{
    public enum ReportFormat
    {
        Csv = 0,
        Markdown = 1,
        Txt = 2,
        PdfMake = 3,
        Pdf = 4
    }
}
