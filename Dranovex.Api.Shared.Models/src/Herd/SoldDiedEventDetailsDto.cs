/*
 * Event details with a disposal code and a reproduction code with its description.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class SoldDiedEventDetailsDto : BaseEventDetailsDto
    {
        public int DisposalCode { get; set; }
        public int ReproductionCode { get; set; }
        public string ReproductionCodeDescription { get; set; }
    }
}
