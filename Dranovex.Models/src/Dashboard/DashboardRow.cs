using System.Collections.Generic;

namespace Dranovex.Models.Dashboard
{
    /// <summary>
    /// One row of a dashboard: the widgets it shows, left to right.
    /// </summary>
    public class DashboardRow
    {
        public IList<ulong> WidgetIds { get; set; }
    }

    /// <summary>
    /// The rows of a dashboard on a full screen and on a phone.
    /// </summary>
    public class DashboardStructure
    {
        public IList<DashboardRow> FullRows { get; set; }

        public IList<DashboardRow> MobileRows { get; set; }
    }
}
