/*
 * Report content kinds: structured data from 1 to 9, file kinds from 1000 to 1006.
 */
namespace Dranovex.Models.Reporting
{
    public enum ContentType
    {
        Undefined = 0,

        Value = 1,
        Array = 2,
        Table = 3,
        SeriesData = 4,
        CowStats = 5,
        ObjectList = 6,
        MilkShipmentSummary = 7,
        SingleObject = 8,
        MonthlyCalfBySireType = 9,

        /// <summary>
        /// File kinds start at 1000, clear of the data kinds.
        /// </summary>
        CsvFile = 1000,
        DocFile = 1001,
        TextFile = 1002,
        PdfFile = 1003,
        PptFile = 1004,
        XlsFile = 1005,
        ZipFile = 1006,
    }
}
