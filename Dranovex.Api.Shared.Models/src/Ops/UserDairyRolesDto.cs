/*
 * Assigns dairy roles to a user who is found by email.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Ops {
    public class UserDairyRolesDto {
        [Required]
        [EmailAddress]
        public string UserEmail { get; set; }

        /// <summary>
        /// Required rejects a null list but accepts an empty one.
        /// </summary>
        [Required]
        public IList<ulong> DairyRoleIds { get; set; }
    }
}
