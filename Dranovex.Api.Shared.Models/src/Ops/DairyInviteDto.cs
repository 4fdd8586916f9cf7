/*
 * Invitation by email address with the dairy role ids to grant; the email must be present and
 * well-formed.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyInviteDto
    {
        [Required]
        [EmailAddress]
        public string UserEmail { get; set; }

        [Required]
        public List<ulong> DairyRoleIds { get; set; }
    }
}
