/*
 * Immutable pairing of a cow card segment with its display name, both set only by the constructor.
 */
namespace Dranovex.Mobile.Application.ViewModels
{
    public class CowCardSegmentItem
    {
        public CowCardSegmentItem(CowCardSegment segment, string name)
        {
            Segment = segment;
            Name = name;
        }

        public string Name { get; }
        public CowCardSegment Segment { get; }
    }
}
