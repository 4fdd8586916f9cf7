/*
 * Describes a user account's contact details and timestamps, where UpdatedAt may be absent.
 */
using System;

namespace Dranovex.Api.Shared.Models.Ops {
    public class UserAccountDto {
        public string Username { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
    }
}
