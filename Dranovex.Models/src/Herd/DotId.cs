/*
 * Holds an immutable pair of an optional source farm number and an optional cow number, both set
 * only through the constructor.
 */
namespace Dranovex.Models.Herd
{
    public class DotId
    {
        public DotId(ushort? sourceFarmNumber, int? cowNumber)
        {
            this.SourceFarmNumber = sourceFarmNumber;
            this.CowNumber = cowNumber;
        }

        public ushort? SourceFarmNumber { get; }
        public int? CowNumber { get; }
    }
}
