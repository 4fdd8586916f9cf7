/*
 * Adds an integer disposal code to protocol event data.
 */
namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class SoldDiedEventDataDto : ProtocolEventDataDto
    {
        public int DisposalCode { get; set; }
    }
}
