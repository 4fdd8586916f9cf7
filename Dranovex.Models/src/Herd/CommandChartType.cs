/*
 * Chart kinds for commands; Undefined is the 0 default.
 */
namespace Dranovex.Models.Herd
{
    public enum CommandChartType
    {
        Undefined,
        Histogram,
        Scatter,
        Pie,
        Bar
    }
}
