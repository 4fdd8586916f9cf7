using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// This Data transfer object will be used by the Admin Portal to create or update existing widget definition.
    /// </summary>
    public class AdminWidgetDefinitionDto : WidgetDefinitionDto
    {
        /// <summary>
        /// Indicates that the widget definition has been deleted.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
