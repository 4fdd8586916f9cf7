/*
 * Links a user to a dairy role with a creation time; both ids are signed longs.
 */
using System;

namespace Dranovex.Mobile.Data.Entities
{
    public class UserDairyRole
    {
        public long UserId { get; set; }

        public long DairyRoleId { get; set; }

        public DateTimeOffset CreatedAt { get; set; }
    }
}
