/*
 * Widget payload: untyped Content with its date and status.
 */
using System;
using Dranovex.Models.Widgets;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class WidgetDataDto
    {
        /// <summary>
        /// Obsolete in favour of ContentDate. The two are separate properties, so setting one
        /// leaves the other unchanged.
        /// </summary>
        [Obsolete("Use ContentDate instead.")]
        public DateTimeOffset ReportDate { get; set; }

        public DateTimeOffset ContentDate { get; set; }

        public object Content { get; set; }

        public WidgetStatus ContentStatus { get; set; }
    }
}
