/*
 * Sets the feature roles for one user, with an optional manager.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Ops {
    public class UserFeatureRolesUpdateDto {
        [Required]
        public ulong UserId { get; set; }
        public ulong? ManagerId { get; set; }

        /// <summary>
        /// Required fails only on null, so an empty list passes.
        /// </summary>
        [Required]
        public IList<ulong> FeatureRoleIds { get; set; }
    }
}
