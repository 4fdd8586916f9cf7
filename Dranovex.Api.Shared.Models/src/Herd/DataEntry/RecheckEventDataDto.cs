/*
 * Reuses protocol event data unchanged under a recheck-specific type.
 */
namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class RecheckEventDataDto : ProtocolEventDataDto
    {
    }
}
