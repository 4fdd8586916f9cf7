/*
 * Widget definition template that holds only a WidgetFormat.
 */
using Dranovex.Models.Widgets;

namespace Dranovex.Models.Ops
{
    public class WidgetDefinitionTemplate
    {
        public WidgetFormat WidgetFormat { get; set; }
    }
}
