/*
 * Pairs a cow's id with the reason its protocol plan failed.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class ProtocolPlanErrorDto
    {
        public ulong DairyCowId { get; set; }

        public string ErrorDescription { get; set; }
    }
}
