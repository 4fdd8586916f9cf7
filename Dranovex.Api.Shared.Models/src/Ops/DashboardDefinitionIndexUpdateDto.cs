/*
 * Repositions a dashboard; both fields are nullable so omitted values fail Required.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DashboardDefinitionIndexUpdateDto
    {
        [Required]
        public ulong? Id { get; set; }
        [Required]
        public int? Index { get; set; }
    }
}
