/*
 * Adds dairy role summaries to the profile. It derives from UserProfileDto, so it carries no
 * Address.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Ops {
    public class UserProfileWithDairyRolesDto : UserProfileDto {
        public List<UserDairyRoleSummaryDto> UserDairyRoles { get; set; }
    }
}
