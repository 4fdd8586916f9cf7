/*
 * Says what a tag is attached to, with fixed values 0 to 2.
 */
namespace Dranovex.Models.Feed
{
    public enum TagType
    {
		Ingredient = 0,
		Recipe = 1,
		Equipment = 2
    }
}
