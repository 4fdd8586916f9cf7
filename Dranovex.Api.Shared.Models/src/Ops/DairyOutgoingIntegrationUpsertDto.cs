/*
 * Create-or-update body for an outgoing integration on a dairy.
 */
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyOutgoingIntegrationUpsertDto
    {
        /// <summary>
        /// Nullable, so a missing id stays null and fails Required instead of silently binding to
        /// zero.
        /// </summary>
        [Required]
        public ulong? OutgoingIntegrationId { get; set; }
        public JObject Configuration { get; set; }
        public WidgetsSettingsDto WidgetsSettings { get; set; }
        public bool IsEnabled { get; set; }
    }
}
