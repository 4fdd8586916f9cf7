/*
 * Adds no fields; it is protocol event data under its own type.
 */
namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class HeatEventDataDto : ProtocolEventDataDto
    {
    }
}
