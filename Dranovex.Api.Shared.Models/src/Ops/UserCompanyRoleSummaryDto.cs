/*
 * CreatedAt is a public field, not a property, unlike CompanyRole.
 */
using System;

namespace Dranovex.Api.Shared.Models.Ops {
    public class UserCompanyRoleSummaryDto {
        public DateTimeOffset CreatedAt;
        public CompanyRoleSummaryDto CompanyRole { get; set; }
    }
}
