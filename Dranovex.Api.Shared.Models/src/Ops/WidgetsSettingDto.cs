using Newtonsoft.Json;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    /// <summary>
    /// Data transfer object for a widget setting
    /// </summary>
    public class WidgetsSettingDto {
        /// <summary>
        /// Widget Id.
        /// </summary>
        [JsonProperty("id"), JsonRequired]
        public string Id { get; set; }

        /// <summary>
        /// Unit system.
        /// </summary>
        [JsonProperty("unitSystem"), JsonRequired]
        public MeasurementSystemType? UnitSystem { get; set; }
    }
}
