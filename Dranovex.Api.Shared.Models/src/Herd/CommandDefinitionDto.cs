/*
 * Holds a named command statement with a description and a command type.
 */
using Dranovex.Api.Shared.Extensions;
using Dranovex.Models.Herd;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CommandDefinitionDto
    {
        /// <summary>
        /// Name must be a non-blank string of ASCII letters and digits only. For example, Fresh30
        /// passes and fresh-30 fails.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [RegularExpression(@"^[a-zA-Z0-9]+$", ErrorMessage ="Identifier should be alphanumeric")]
        public string Name { get; set; }
        [Required(AllowEmptyStrings = false)]
        public string Command { get; set; }
        public string Description { get; set; }
        public CommandType CommandType { get; set; }
    }
}
