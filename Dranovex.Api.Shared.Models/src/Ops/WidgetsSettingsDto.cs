using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Ops {
    /// <summary>
    /// Data transfer object for the widget settings of a dairy
    /// </summary>
    public class WidgetsSettingsDto {
        /// <summary>
        /// Widgets settings items.
        /// </summary>
        [JsonProperty("widgetsSettings")]
        public IList<WidgetsSettingDto> Items { get; set; }
    }
}
