/*
 * Create or update body for a report command definition; key, texts, command and command type are
 * required, the rest optional.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class ReportCommandDefinitionUpsertDto
    {
        [Required]
        public string Key { get; set; }

        [Required]
        public string DefaultTitle { get; set; }

        [Required]
        public string DefaultDescription { get; set; }

        /// <summary>
        /// Must be non-empty and at most 16 characters: a 16-character name passes, a 17-character
        /// one fails.
        /// </summary>
        [Required]
        [MaxLength(16)]
        public string DefaultCommandName { get; set; }

        [Required]
        public string Command { get; set; }

        [Required]
        public ReportCommandType CommandType { get; set; }

        public List<string> Tags { get; set; }

        public ulong? OutgoingIntegrationId { get; set; }

        public DairyProductType ProductType { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsDeleted { get; set; }
    }
}
