using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models
{
    /// <summary>
    /// Herd change filter; keys use the property names.
    /// </summary>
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
                // The date uses the default culture format and is not escaped, so its spaces and
                // slashes go into the URL as they are.
                conditions.Add($"{nameof(Date)}={Date.Value}");
            }

            if (HerdChangeGroups != null && HerdChangeGroups.Any())
            {
                // Repeats the key once per group, for example
                // HerdChangeGroups=A&HerdChangeGroups=B.
                conditions.AddRange(HerdChangeGroups.Select(g => $"{nameof(HerdChangeGroups)}={g}"));
            }

            if (Users != null && Users.Any())
            {
                conditions.AddRange(Users.Select(u => $"{nameof(Users)}={u}"));
            }

            if (ChangeStatus != null)
            {
                conditions.Add($"{nameof(ChangeStatus)}={ChangeStatus.Value}");
            }

            return string.Join("&", conditions.Where(t => !string.IsNullOrEmpty(t)));
        }
    }
}
