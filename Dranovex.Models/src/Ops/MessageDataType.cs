/*
 * Message content formats, numbered from one; no zero member exists.
 */
namespace Dranovex.Models.Ops
{
    public enum MessageDataType
    {
        Markdown = 1,
        Html = 2,
        StrawPoll = 3,
        DuplicateEidReport = 4
    }
}
