/*
 * Adds nothing to protocol event data beyond a distinct type.
 */
namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class TrimEventDataDto : ProtocolEventDataDto
    {
    }
}
