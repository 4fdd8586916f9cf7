/*
 * Event details for moving an animal from one pen to another, with a correction flag.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class MoveEventDetailsDto : BaseEventDetailsDto
    {
        public int FromPenNumber { get; set; }
        public int ToPenNumber { get; set; }
        public bool IsCorrection { get; set; }
    }
}
