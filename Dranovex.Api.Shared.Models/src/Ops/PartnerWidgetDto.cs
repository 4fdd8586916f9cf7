using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// A widget template to install and the partner ids granted access to it.
    /// </summary>
    public class PartnerWidgetDto
    {
        /// <summary>
        /// The id of the widget template to be installed.
        /// </summary>
        [JsonProperty("widgetTemplateId")]
        public ulong WidgetTemplateId { get; set; }

        /// <summary>
        /// The partners get access to the installed widget / widget template.
        /// </summary>
        [JsonProperty("partners")]
        public IList<ulong> Partners { get; set; } = new List<ulong>();
    }
}
