/*
 * Root type for event details, which holds only a free-text description.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class BaseEventDetailsDto
    {
        public string Description { get; set; }
    }
}
