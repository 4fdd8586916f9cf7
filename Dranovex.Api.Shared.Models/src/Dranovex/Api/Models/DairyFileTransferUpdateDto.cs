/*
 * Title may be null; StringLength only caps it at 50 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Models
{
    public class DairyFileTransferUpdateDto
    {
        [StringLength(50)] public string Title { get; set; }
    }
}
