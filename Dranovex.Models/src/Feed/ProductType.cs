/*
 * Product kinds; Feed, at 0, is the only member.
 */
namespace Dranovex.Models.Feed
{
    public enum ProductType
    {
        Feed,
    }
}
