/*
 * Builds a user identity from a token's already decoded key/value claims. The constructor reads
 * the id, token type and expiry, then turns an optional JSON permissions claim into per-dairy
 * roles. SetPermissions parses that JSON into a private shape and passes each dairy's numeric flag
 * value through GetAccessLevels to get a list of access levels. A missing, blank or "{}" claim
 * gives an empty role list, while a claim that fails to parse leaves Permissions null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Domain.Models
{
    public class MorpheusToken
    {
        public TokenType TokenType { get; } = TokenType.NotSet;

        /// <summary>
        /// "Id", "TokenType" and "exp" are read with the indexer, so each key must be present. A
        /// value that fails to parse leaves its property at the default: 0, NotSet or the default
        /// DateTimeOffset.
        /// </summary>
        public MorpheusToken(IDictionary<string, string> decodedToken)
        {
            if (ulong.TryParse(decodedToken["Id"], out var id))
                UserId = id;

            // Matching ignores case, so any casing of a member name is accepted.
            if (Enum.TryParse<TokenType>(decodedToken["TokenType"], true, out var tokenType))
                TokenType = tokenType;

            // exp is read as whole seconds since the Unix epoch, in UTC.
            if (long.TryParse(decodedToken["exp"], out var exp))
                ExpirationTime = DateTimeOffset.FromUnixTimeSeconds(exp);

            // Unlike the other claims, UserPermissions is optional and is checked with ContainsKey
            // before it is read.
            var permissions = decodedToken.ContainsKey("UserPermissions")
                ? decodedToken["UserPermissions"]
                : string.Empty;

            // An empty JSON object "{}" is treated like a missing claim and yields an empty role
            // list without being parsed.
            if (!string.IsNullOrWhiteSpace(permissions) && permissions != "{}")
            {
                SetPermissions(permissions);
            }
            else
            {
                Permissions = new UserPermissions
                {
                    DairyRoles = new List<DairyRole>()
                };
            }
        }

        public ulong UserId { get; }

        public DateTimeOffset ExpirationTime { get; set; }

        public UserPermissions Permissions { get; private set; }

        private void SetPermissions(string userPermissions)
        {
            // Any parse or cast failure is swallowed. Permissions then stays unassigned (null) and
            // no exception leaves the constructor.
            try
            {
                // The claim is parsed twice. The first pass yields an object whose ToString() text
                // is then deserialized into the typed shape, so a claim whose value is itself a
                // quoted JSON string is unwrapped first.
                var obj = JsonConvert.DeserializeObject(userPermissions);
                var userPermissionsJsonFormat = JsonConvert.DeserializeObject<UserPermissionsJsonFormat>(obj.ToString());

                // Without a DairyPermissions map the method returns before assigning anything, so
                // Permissions stays null, since only the constructor calls this.
                if (userPermissionsJsonFormat?.DairyPermissions == null)
                    return;

                // Each map entry becomes one role. The key is the dairy id, and the value is cast
                // through long to the DairyAccessLevel flags; a value combining the AccessDairy
                // and Edit bits gives a role with those two levels.
                var dairyRoles = userPermissionsJsonFormat
                    .DairyPermissions.Select(p => new DairyRole
                    {
                        DairyId = p.Key,
                        AccessLevels = GetAccessLevels((DairyAccessLevel)(long)p.Value)
                    }).ToList();

                Permissions = new UserPermissions()
                {
                    DairyRoles = dairyRoles
                };
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Checks each of the three flags independently with HasFlag, so the list keeps the order
        /// AccessDairy, ManageDairy, Edit for whichever are set. Other bits are not mapped.
        /// </summary>
        private List<DairyAccessLevels> GetAccessLevels(DairyAccessLevel dairyAccessLevel)
        {
            var list = new List<DairyAccessLevels>();

            if (dairyAccessLevel.HasFlag(DairyAccessLevel.AccessDairy))
                list.Add(DairyAccessLevels.AccessDairy);

            if (dairyAccessLevel.HasFlag(DairyAccessLevel.ManageDairy))
                list.Add(DairyAccessLevels.ManageDairy);

            if (dairyAccessLevel.HasFlag(DairyAccessLevel.Edit))
                list.Add(DairyAccessLevels.Edit);

            return list;
        }

        /// <summary>
        /// Shape of the permissions JSON: dictionary keys are parsed as ulong ids and values as
        /// ulong flag numbers.
        /// </summary>
        private class UserPermissionsJsonFormat
        {
            public Dictionary<ulong, ulong> CompanyPermissions { get; set; }
            public Dictionary<ulong, ulong> DairyPermissions { get; set; }
            public Dictionary<ulong, ulong> ZonePermissions { get; set; }
            public List<ulong> SystemPermissions { get; set; }
        }
    }
}
