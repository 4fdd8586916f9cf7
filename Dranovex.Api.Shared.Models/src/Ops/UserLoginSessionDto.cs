/*
 * Describes one login session. TokenExpire and LogOutDateTime are nullable, so a session can lack
 * either one.
 */
using System;

namespace Dranovex.Api.Shared.Models.Ops {
    public class UserLoginSessionDto {
        public ulong Id { get; set; }

        public string ClientAddress { get; set; }

        public DateTimeOffset? TokenExpire { get; set; }

        public DateTimeOffset SessionCreateDateTime { get; set; }

        public DateTimeOffset? LogOutDateTime { get; set; }
    }
}
