/*
 * CreatedAt is a public field, not a property, unlike DairyRole.
 */
using System;

namespace Dranovex.Api.Shared.Models.Ops {
    public class UserDairyRoleSummaryDto {
        public DateTimeOffset CreatedAt;
        public DairyRoleSummaryDto DairyRole { get; set; }
    }
}
