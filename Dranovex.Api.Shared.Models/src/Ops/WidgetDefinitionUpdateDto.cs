/*
 * Input for updating a widget definition's title, subtitle, format and enabled flag.
 */
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Widgets;

namespace Dranovex.Api.Shared.Models.Ops {
    /// <summary>
    /// Data transfer object for updating widget definitions
    /// </summary>
    public class WidgetDefinitionUpdateDto {
        /// <summary>
        /// Id has no Required attribute and is 0 when absent.
        /// </summary>
        public ulong Id { get; set; }

        [Required]
        public string WidgetTitle { get; set; }

        public string WidgetSubtitle { get; set; }

        [Required]
        public WidgetFormat WidgetFormat { get; set; }

        public bool IsEnabled { get; set; }
    }
}
