/*
 * Wraps a source farm number given to the constructor; as a ushort it lies between 0 and 65535.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class SourceFarmNumberDto
    {
        public SourceFarmNumberDto(ushort sourceFarmNumber)
        {
            SourceFarmNumber = sourceFarmNumber;
        }

        public ushort SourceFarmNumber { get; set; }
    }
}
