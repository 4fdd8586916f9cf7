/*
 * Changes the dairy roles of a user identified by user id rather than email.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyInviteUpdateDto
    {
        [Required]
        public ulong UserId { get; set; }

        [Required]
        public List<ulong> DairyRoleIds { get; set; }
    }
}
