/*
 * Holds the settings for running a report command and for laying out its output. These cover the
 * statement, session date, time zone, units and number formats, page setup, content placed before
 * and after the result, and a pen filter.
 */
using Dranovex.Api.Shared.Extensions;
using Dranovex.Models.Ops;
using System;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CommandReportConfigurationDto
    {
        public string Statement { get; set; }
        public ReportCommandType ReportCommandType { get; set; }
        public DateTimeOffset? SessionDate { get; set; }
        public string Timezone { get; set; }
          public bool IsMetric { get; set; }
        public string DateFormat { get; set; }
        public string DecimalFormat { get; set; }
        public string IntegerFormat { get; set; }
        public string LongFormat { get; set; }

        public string PageSize { get; set; }
        public bool IsLandScape { get; set; }
        public float? HeaderFontSize { get; set; }
        public float? TableFontSize { get; set; }
        /// <summary>
        /// Header and footer default to shown, so a payload that omits these flags keeps both of
        /// them on.
        /// </summary>
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;

        public IList<object> BeforeContent { get; set; }
        public IList<object> AfterContent { get; set; }

        public IList<ushort> PenNumbers { get; set; }
        public int PreferredIdentifier { get; set; }
    }
}
