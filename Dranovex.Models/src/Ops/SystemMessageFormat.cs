/*
 * Message body format; Plain is zero, so it is the default.
 */
namespace Dranovex.Models.Ops
{
    public enum SystemMessageFormat
    {
        Plain = 0,
        Markdown = 1
    }
}
