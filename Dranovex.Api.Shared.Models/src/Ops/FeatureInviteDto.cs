/*
 * Invitation payload: a required, email-validated address, an optional manager id and a required
 * list of feature role ids.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class FeatureInviteDto
    {
        [Required]
        [EmailAddress]
        public string UserEmail { get; set; }

        public ulong? ManagerId { get; set; }

        [Required]
        public IList<ulong> FeatureRoleIds { get; set; }
    }
}
