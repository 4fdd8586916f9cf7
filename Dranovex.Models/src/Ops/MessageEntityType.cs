/*
 * Entity levels for messages, numbered from one; no zero member exists.
 */
namespace Dranovex.Models.Ops
{
    public enum MessageEntityType
    {
        System = 1,
        Company = 2,
        Dairy = 3,
        User = 4
    }
}
