/*
 * Animal task query that adds an optional lactation filter to the inherited parameters.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class AnimalTaskByLactationQueryDto : AnimalTaskQueryDto
    {
        public int? Lactation { get; set; }
    }
}
