/*
 * Create-or-update input for a technician. Name is Required, UserId is optional, and EventTeams
 * lists ulong team ids.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyTechnicianUpsertDto
    {
        public ulong? UserId { get; set; }

        [Required]
        public string Name { get; set; }

        public bool IsEnabled { get; set; }

        public IList<ulong> EventTeams { get; set; }
    }
}
