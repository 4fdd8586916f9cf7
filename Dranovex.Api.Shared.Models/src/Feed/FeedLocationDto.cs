/*
 * Carries only the name of a location.
 */
namespace Dranovex.Api.Shared.Models.Feed {
    public class FeedLocationDto {
        public string Name { get; set; }
    }
}
