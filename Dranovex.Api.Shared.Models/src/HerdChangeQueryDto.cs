/*
 * Builds a herd change query string from the base query string and optional filters. Keys are
 * taken from the property names through nameof, so renaming a property changes the key sent. List
 * filters add one pair per element, and unset filters add nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models
{
    public class HerdChangeQueryDto : BaseQueryDto
    {
        public DateTimeOffset? Date { get; set; }

        public IList<HerdChangeGroup> HerdChangeGroups { get; set; }

        public IList<ulong> Users { get; set; }

        public ChangeStatus? ChangeStatus { get; set; }

        public override string AsQueryString()
        {
            var conditions = new List<string> { base.AsQueryString() };

            if (Date != null)
            {
                // The date uses the invariant round-trip format and is escaped for the URL.
                conditions.Add($"{nameof(Date)}={Uri.EscapeDataString(Date.Value.ToString("o", CultureInfo.InvariantCulture))}");
            }

            if (HerdChangeGroups != null && HerdChangeGroups.Any())
            {
                // Two groups give HerdChangeGroups=X&HerdChangeGroups=Y, and null or empty lists
                // are skipped.
                conditions.AddRange(HerdChangeGroups.Select(g => $"{nameof(HerdChangeGroups)}={g}"));
            }

            if (Users != null && Users.Any())
            {
                // User ids follow the same pattern as the groups, with one Users pair for each id.
                conditions.AddRange(Users.Select(u => $"{nameof(Users)}={u}"));
            }

            if (ChangeStatus != null)
            {
                conditions.Add($"{nameof(ChangeStatus)}={ChangeStatus.Value}");
            }

            // An empty base result is dropped here, so the output does not start with an
            // ampersand.
            return string.Join("&", conditions.Where(t => !string.IsNullOrEmpty(t)));
        }
    }
}
