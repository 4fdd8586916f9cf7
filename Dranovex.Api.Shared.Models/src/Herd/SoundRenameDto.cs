/*
 * Rename request for a sound file. The old name must not be blank, and the new name is required
 * and also checked by the FileName attribute.
 */
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Validation;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class SoundRenameDto
    {
        [Required(AllowEmptyStrings = false)]
        public string OldFileName { get; set; }

        [Required]
        [FileName]
        public string NewFileName { get; set; }
    }
}
