/*
 * Extends the minimal user identity with a reports-to identity of the same base type, feature
 * entities, an active flag and role ids.
 */
using System.Collections.Generic;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class FeatureMinimalUserIdentityDto : MinimalUserIdentityDto
    {
        public MinimalUserIdentityDto ReportsTo { get; set; }

        public IList<UserFeatureEntityDto> UserFeatureEntities { get; set; }

        public bool IsActive { get; set; }

        public IList<ulong> RoleIds { get; set; }
    }
}
