using System.Collections.Generic;
using Dranovex.Models.Parlor;

namespace Dranovex.Api.Shared.Models.Parlor.Heartbeat
{
    /// <summary>
    /// The parlor status while in milking mode.
    /// </summary>
    public class MilkingModeDto : BaseModeDto
    {
        /// <summary>
        /// The current shift number.
        /// </summary>
        public int ShiftNumber { get; set; }

        /// <summary>
        /// The current pen number where the milking process is happening
        /// </summary>
        public int PenNumber { get; set; }

        /// <summary>
        /// The total amount of cows milked this pen.
        /// </summary>
        public int PenTotalCows { get; set; }

        /// <summary>
        /// The total amount of milk in barrels this pen has produced.
        /// </summary>
        public decimal PenTotalMilk { get; set; }

        /// <summary>
        /// The cows milked in current shift
        /// </summary>
        public int ShiftTotalCows { get; set; }

        /// <summary>
        /// The total weight of milk over the whole shift.
        /// </summary>
        public decimal ShiftTotalMilk { get; set; }
        
        /// <summary>
        /// Currently occupied stalls
        /// </summary>
        public int StallsOccupied { get; set; }

        /// <summary>
        /// The seconds for all heads in the parlor to have their milking
        /// timing recorded.
        /// </summary>
        public int TotalMilkingTimeSeconds { get; set; }

        /// <summary>
        /// Current parlor tasks
        /// </summary>
        public IEnumerable<ParlorTaskDto> CurrentTasks { get; set; }

        /// <summary>
        /// Performance stats
        /// </summary>
        public RotaryStatisticsDto LastRotaryStatistics { get; set; }
    }
}
