/*
 * Adds the active and pending flags after the base query string; both default to true and are
 * always sent.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dranovex.Api.Shared.Models
{
    public class FeatureUserQueryDto : QueryDto
    {
        public bool IncludeActive { get; set; } = true;

        public bool IncludePending { get; set; } = true;

        public List<ulong> RoleIds { get; set; } = new List<ulong>();

        public override string AsQueryString()
        {
            var baseUri = $"{base.AsQueryString()}&includeActive={IncludeActive}&includePending={IncludePending}";

            // RoleIds must not be null here. Role ids go out as one comma-separated value, so [3,
            // 7] appends &roleIds=3,7, and an empty list adds nothing.
            return RoleIds.Any() ? baseUri + "&roleIds=" + string.Join(",", RoleIds) : baseUri;
        }
    }
}
