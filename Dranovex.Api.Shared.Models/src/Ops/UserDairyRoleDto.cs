/*
 * Links a user to a dairy role and records when the link was created.
 */
using System;

namespace Dranovex.Api.Shared.Models.Ops {
    public class UserDairyRoleDto {
        public ulong UserId { get; set; }
        public ulong DairyRoleId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
    }
}
