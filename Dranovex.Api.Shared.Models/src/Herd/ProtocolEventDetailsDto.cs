/*
 * Event details naming a protocol by number and name.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class ProtocolEventDetailsDto : BaseEventDetailsDto
    {
        public int ProtocolNumber { get; set; }

        public string ProtocolName { get; set; }
    }
}
