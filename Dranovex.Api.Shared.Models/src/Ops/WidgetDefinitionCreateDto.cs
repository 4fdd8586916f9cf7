using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Widgets;

namespace Dranovex.Api.Shared.Models.Ops {
    /// <summary>
    /// Data transfer object for creating widget definitions
    /// </summary>
    public class WidgetDefinitionCreateDto {

        /// <summary>
        /// Report datasource id.
        /// </summary>
        [Required]
        public ulong ReportDataSourceId { get; set; }

        /// <summary>
        /// Widget title.
        /// </summary>
        [Required]
        public string WidgetTitle { get; set; }

        /// <summary>
        /// Widget subtitle.
        /// </summary>
        public string WidgetSubtitle { get; set; }

        /// <summary>
        /// Widget format.
        /// </summary>
        [Required]
        public WidgetFormat WidgetFormat { get; set; }
    }
}
