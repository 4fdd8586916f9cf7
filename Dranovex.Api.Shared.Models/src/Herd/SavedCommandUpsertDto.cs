/*
 * Body for creating or updating a saved command, with optional tags, definition id and result key.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class SavedCommandUpsertDto
    {
        /// <summary>
        /// Name is capped at 15 characters and Description at 150. MaxLength treats null as valid,
        /// so both may be left out.
        /// </summary>
        [MaxLength(15)]
        public string Name { get; set; }
        [MaxLength(150)]
        public string Description { get; set; }
        /// <summary>
        /// Required without AllowEmptyStrings rejects null, empty and whitespace-only text, here
        /// and on Title.
        /// </summary>
        [Required]
        public string Statement { get; set; }
        public ReportCommandType ReportCommandType { get; set; }
        [Required]
        public string Title { get; set; }
        public List<string> Tags { get; set; }
        public ulong? ReportCommandDefinitionId { get; set; }
        public string ResultKey { get; set; }
    }
}
