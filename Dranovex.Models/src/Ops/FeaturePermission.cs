/*
 * Describes who may use a feature, by role names, an optional dairy access level, and lists of
 * dairy and company IDs.
 */
using System.Collections.Generic;

namespace Dranovex.Models.Ops
{
    public class FeaturePermission
    {
        public ulong FeatureId { get; set; }
        public string FeatureKey { get; set; }
        /// <summary>
        /// The three lists start out empty rather than null, so callers can add to them or
        /// enumerate them without a null check.
        /// </summary>
        public IList<string> Roles { get; set; } = new List<string>();
        public DairyAccessLevel? DairyAccessLevel { get; set; }
        public IList<ulong> DairyIds { get; set; } = new List<ulong>();
        public IList<ulong> CompanyIds { get; set; } = new List<ulong>();
    }
}
