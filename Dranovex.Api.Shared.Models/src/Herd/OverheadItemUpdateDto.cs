/*
 * Body for updating one setting; Value is required but untyped.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class OverheadItemUpdateDto
    {
        [Required]
        public object Value { get; set; }
    }
}
