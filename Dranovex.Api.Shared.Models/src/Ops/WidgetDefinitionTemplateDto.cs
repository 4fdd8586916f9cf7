/*
 * Holds only the widget format, and is used as WidgetTemplateDto.WidgetDefinition.
 */
using Dranovex.Models.Widgets;

namespace Dranovex.Api.Shared.Models.Ops {
    public class WidgetDefinitionTemplateDto {
        public WidgetFormat WidgetFormat { get; set; }
    }
}
