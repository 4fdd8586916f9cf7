/*
 * Full outgoing integration view. It extends the summary with the owning company, a Newtonsoft
 * JObject configuration, widget settings, creator details, last update time and a functional flag.
 */
using Newtonsoft.Json.Linq;
using System;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyOutgoingIntegrationDto : DairyOutgoingIntegrationSummaryDto
    {
        public ulong CompanyId { get; set; }
        public JObject Configuration { get; set; }
        public WidgetsSettingsDto WidgetsSettings { get; set; }
        public ulong CreatedByUserId { get; set; }
        public string CreatedBy { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public bool IsFunctional { get; set; }
    }
}
