/*
 * Answers whether a user holds a given access level at a given dairy from the user's list of dairy
 * roles.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dranovex.Mobile.Data.Entities
{
    public class UserPermissions
    {
        public List<DairyRole> DairyRoles { get; set; }

        /// <summary>
        /// True when at least one role has this dairy id and lists the level; an empty list gives
        /// false, and a null list makes Any throw ArgumentNullException.
        /// </summary>
        public bool HasAccess(ulong dairyId, DairyAccessLevels accessLevel)
        {
            return DairyRoles.Any(r => r.DairyId == dairyId && r.AccessLevels.Contains(accessLevel));
        }
    }
}
