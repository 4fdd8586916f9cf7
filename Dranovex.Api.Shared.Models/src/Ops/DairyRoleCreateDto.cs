/*
 * Body for creating a dairy role: access level, name, optional description and covered zones by
 * zone id; DairyRoleUpdateDto builds on it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyRoleCreateDto
    {   
        public DairyAccessLevel DairyAccessLevel { get; set; }
        [Required]
        public string Name { get; set; }
        public string Description { get; set; }
        [Required]
        public List<DairyRoleZoneDto> DairyRoleZones { get; set; }
    }
}
