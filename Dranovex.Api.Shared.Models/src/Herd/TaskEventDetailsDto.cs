
/*
 * Adds free-text comments to the base event details.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class TaskEventDetailsDto : BaseEventDetailsDto
    {
        public string Comments { get; set; }
    }
}
