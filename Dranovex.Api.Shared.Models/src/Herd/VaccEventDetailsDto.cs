/*
 * Extends the base event details with a comments string.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class VaccEventDetailsDto : BaseEventDetailsDto
    {
        public string Comments { get; set; }
    }
}
