/*
 * Pairs a task type with a day number; no range is enforced.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models
{
    public class AnimalTaskInfoDto
    {
        public AnimalTaskType ActionType { get; set; }
        public int DayNumber { get; set; }
    }
}
