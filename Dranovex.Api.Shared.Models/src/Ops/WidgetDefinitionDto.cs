/*
 * Describes a widget definition as read back: its title, format and enabled flag, and the report
 * data source it uses.
 */
using System;
using Dranovex.Models.Widgets;

namespace Dranovex.Api.Shared.Models.Ops {
    /// <summary>
    /// Data transfer object for retrieving widget definitions
    /// </summary>
    public class WidgetDefinitionDto {
        
        public ulong Id { get; set; }

        public string WidgetTitle { get; set; }

        public string WidgetSubtitle { get; set; }

        public WidgetFormat WidgetFormat { get; set; }

        public bool IsEnabled { get; set; }

        /// <summary>
        /// WidgetTemplateId may be null.
        /// </summary>
        public ulong? WidgetTemplateId { get; set; }

        /// <summary>
        /// Both the nested ReportDataSource and its ReportDataSourceId are carried side by side.
        /// </summary>
        public ReportDataSourceDto ReportDataSource { get; set; }

        public ulong ReportDataSourceId { get; set; }
    
        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }
    }
}
