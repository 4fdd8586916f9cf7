/*
 * Minimal protocol reference for a task: an id, the protocol number and its name.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class AnimalTaskProtocolDto
    {
        public ulong Id { get; set; }
        public ushort ProtocolNumber { get; set; }
        public string ProtocolName { get; set; }
    }
}
