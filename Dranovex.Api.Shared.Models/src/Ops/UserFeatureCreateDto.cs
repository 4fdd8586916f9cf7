/*
 * Input for creating a user feature, with its company, integration settings and a list of dairy
 * roles.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class UserFeatureCreateDto {
        [Required] public string Name { get; set; }
        [Required] public string Key { get; set; }
        [Required] public ulong CompanyId { get; set; }
        [Required] public string IntegrationName { get; set; }
        [Required] public string Description { get; set; }
        /// <summary>
        /// FrequencyCron and IntegrationType are not required. An absent IntegrationType takes the
        /// enum's zero value, and the cron string is not checked here.
        /// </summary>
        public string FrequencyCron { get; set; }
        public OutgoingIntegrationType IntegrationType { get; set; }

        public List<DairyRoleDto> UserFeatureRolesDto { get; set; }
    }
}
