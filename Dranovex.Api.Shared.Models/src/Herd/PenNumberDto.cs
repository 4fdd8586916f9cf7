/*
 * Wraps a pen number set through the constructor; as a ushort it lies between 0 and 65535.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class PenNumberDto
    {
        public PenNumberDto(ushort penNumber)
        {
            PenNumber = penNumber;
        }
        public ushort PenNumber { get; set; }
    }
}
