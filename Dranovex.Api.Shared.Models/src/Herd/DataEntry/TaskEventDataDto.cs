/*
 * Adds a description and comments to protocol event data.
 */
namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class TaskEventDataDto : ProtocolEventDataDto
    {
        public string Description { get; set; }
        public string Comments { get; set; }
    }
}
