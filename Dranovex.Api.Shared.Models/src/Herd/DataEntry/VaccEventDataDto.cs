/*
 * Adds free-text comments to protocol event data.
 */
namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class VaccEventDataDto : ProtocolEventDataDto
    {
        public string Comments { get; set; }
    }
}
