/*
 * Obsolete container of a user's permissions, grouped by system, company, dairy, zone and feature.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Models.Ops
{
    [Obsolete("Use the RawUserPermission")]
    public class RawPermissions
    {
        /// <summary>
        /// Each collection starts empty rather than null, so callers can read or add without null
        /// checks unless a setter replaces it with null.
        /// </summary>
        public List<SystemAccessLevel> SystemPermissions { get; set; } = new List<SystemAccessLevel>();
        /// <summary>
        /// Keyed by company, dairy or zone id, so each id maps to one access level, and adding a
        /// duplicate key throws.
        /// </summary>
        public Dictionary<ulong, CompanyAccessLevel> CompaniesPermissions { get; set; } = new Dictionary<ulong, CompanyAccessLevel>();
        public Dictionary<ulong, DairyAccessLevel> DairiesPermissions { get; set; } = new Dictionary<ulong, DairyAccessLevel>();
        public Dictionary<ulong, ZoneAccessLevel> ZonesPermissions { get; set; } = new Dictionary<ulong, ZoneAccessLevel>();
        public List<FeaturePermission> FeaturePermissions { get; set; } = new List<FeaturePermission>();
    }
}
