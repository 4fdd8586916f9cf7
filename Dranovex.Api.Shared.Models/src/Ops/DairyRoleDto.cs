/*
 * Stored dairy role as returned to clients, with its dairy id, timestamps, access level, enabled
 * flag and zone list. It implements the shared entity, creation, update and enableable interfaces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Interfaces;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyRoleDto : IEntity, ICreateableEntity, IUpdateableEntity, IEnableableEntity
    {
        [Required]
        public ulong Id { get; set; }
        public ulong DairyId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public DairyAccessLevel DairyAccessLevel { get; set; }
        [Required]
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsEnabled { get; set; }
        [Required]
        public List<DairyRoleZoneDto> DairyRoleZones { get; set; }
        /// <summary>
        /// Nullable; null means no user count was supplied with the role.
        /// </summary>
        public int? UserCount { get; set; }
    }
}
