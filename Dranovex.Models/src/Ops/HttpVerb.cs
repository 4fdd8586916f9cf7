/*
 * HTTP methods numbered from one; Undefined is zero, the default.
 */
namespace Dranovex.Models.Ops
{
    public enum HttpVerb
    {
        Undefined = 0,
        Post = 1,
        Put = 2,
        Get = 3,
        Delete = 4
    }
}
