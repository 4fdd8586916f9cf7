/*
 * Minimal dairy role reference, used inside other DTOs here.
 */
namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyRoleSummaryDto
    {
        public ulong Id { get; set; }
        public string Name { get; set; }
    }
}
