/*
 * Chart orientations; Undefined is the 0 default.
 */
namespace Dranovex.Models.Herd
{
    public enum CommandChartOrientation
    {
        Undefined,
        Horizontal,
        Vertical
    }
}
