/*
 * Minimal company role reference holding only its identifier and display name.
 */
namespace Dranovex.Api.Shared.Models.Ops
{
    public class CompanyRoleSummaryDto
    {
        public ulong Id { get; set; }
        public string Name { get; set; }
    }
}
