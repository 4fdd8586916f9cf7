/*
 * Extends the base query string with isDone and, when a pen number is set, penNumber.
 */
namespace Dranovex.Api.Shared.Models
{
    public class HerdWorklistDetailsQueryDto: BaseQueryDto
    {
        public override string AsQueryString()
        {
            // With IsDone true and PenNumber 4, "&isDone=True&penNumber=4" is appended; a null pen
            // adds nothing.
            var penQuery = PenNumber == null ? "" : $"&penNumber={PenNumber}";
            var query= $"{base.AsQueryString()}&isDone={IsDone}{penQuery}";
            return query;
        }

        public bool IsDone { get; set; }
        public ushort? PenNumber { get; set; }
        
    }
}
