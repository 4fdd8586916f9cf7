/*
 * Adds company role summaries to the profile with address.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Ops {
    public class UserProfileWithCompanyRolesDto : UserProfileWithAddressDto {
        public List<UserCompanyRoleSummaryDto> UserCompanyRoles { get; set; }
    }
}
