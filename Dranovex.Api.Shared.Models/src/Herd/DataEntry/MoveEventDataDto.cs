/*
 * Adds a pen number to standard event data; ProtocolEventDataDto builds on this type.
 */
namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class MoveEventDataDto : StandardEventDataDto
    {
        public ushort PenNumber { get; set; }
    }
}
