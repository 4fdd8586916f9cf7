/*
 * Groups permissions by scope: the company, dairy, zone and system lists each pair an id with that
 * scope's own access-level enum through AccessLevelDto, and feature permissions form a separate
 * plain list.
 */
using System.Collections.Generic;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Auth {
    public class PermissionsDto {
        public List<AccessLevelDto<CompanyAccessLevel>> CompanyAccesses { get; set; }
        public List<AccessLevelDto<DairyAccessLevel>> DairyAccesses { get; set; }
        public List<AccessLevelDto<ZoneAccessLevel>> ZoneAccesses { get; set; }
        public List<AccessLevelDto<SystemAccessLevel>> SystemAccesses { get; set; }
        public List<FeaturePermission> FeatureAccesses { get; set; }
    }
}
