/*
 * Holds a display name and an image URL for one actor.
 */
namespace Dranovex.Mobile.Data.Entities
{
    public class Actor
    {
        public string DisplayName { get; set; }
        public string ImageUrl { get; set; }
    }
}
