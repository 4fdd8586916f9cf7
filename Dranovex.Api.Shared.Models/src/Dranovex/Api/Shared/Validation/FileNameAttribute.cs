/*
 * Rejects null, empty or non-string values, and any name that contains a character the current
 * platform forbids in file names.
 */
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;

namespace Dranovex.Api.Shared.Validation
{
    public class FileNameAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var fileName = value as string;
            if (string.IsNullOrEmpty(fileName))
            {
                return new ValidationResult("File name is invalid.");
            }

            // The forbidden set comes from the platform, so results can differ between operating
            // systems; a slash is rejected on all of them.
            var result = fileName.Any(c => Path.GetInvalidFileNameChars().Contains(c))
                ? new ValidationResult("File name is invalid.")
                : ValidationResult.Success;

            return result;
        }
    }
}
