/*
 * Adds no fields to protocol event data; only its type differs.
 */
namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class OkEventDataDto : ProtocolEventDataDto
    {
    }
}
