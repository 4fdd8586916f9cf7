/*
 * Sort keys for protocol definitions; an unset value means ProtocolNumber, which is zero.
 */
namespace Dranovex.Models.Sorting
{
    public enum ProtocolDefinitionsSort
    {
        ProtocolNumber,
        ProtocolName,
        RemarkTemplate,
        EventName,
        DestinationPen,
        DisplayOrder
    }
}
