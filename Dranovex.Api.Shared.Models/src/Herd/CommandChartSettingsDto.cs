/*
 * Holds chart settings for a command: chart type, orientation, item numbers for the axes and
 * series, and binning options.
 */
using Dranovex.Api.Shared.Extensions;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CommandChartSettingsDto
    {
        public CommandChartType ChartType { get; set; }
        /// <summary>
        /// Each of these values is nullable, so an absent value stays null rather than 0.
        /// </summary>
        public int? XItemNumber { get; set; }
        public int? YItemNumber { get; set; }
        public int? SeriesItemNumber { get; set; }
        public int? BinWidth { get; set; }
        public int? BinCount { get; set; }
        public bool IncludeZeroes { get; set; }
        public bool IsGrouped { get; set; }
        public CommandChartOrientation Orientation { get; set; }
        public string CommandPhrase { get; set; }
    }
}
