/*
 * Insert input carrying only a description, which must be non-empty; no code is supplied.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DisposalCodeDefinitionInsertDto
    {
        [Required(AllowEmptyStrings = false)]
        public string Description { get; set; }
    }
}
