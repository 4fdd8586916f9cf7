/*
 * Wraps partner widget entries, serialized under the partnerWidgets key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class PartnerWidgetsDto
    {
        [JsonProperty("partnerWidgets")]
        public IList<PartnerWidgetDto> Items { get; set; }
    }
}
