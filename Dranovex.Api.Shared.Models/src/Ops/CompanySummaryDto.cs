/*
 * Brief company view: its identifier, name and an abbreviated address.
 */
namespace Dranovex.Api.Shared.Models.Ops
{
    public class CompanySummaryDto
    {
        public ulong Id { get; set; }
        public string Name { get; set; }
        public AddressSummaryDto Address { get; set; }
    }
}
