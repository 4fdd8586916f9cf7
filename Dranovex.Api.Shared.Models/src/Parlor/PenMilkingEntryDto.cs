using System;
using System.ComponentModel.DataAnnotations;
namespace Dranovex.Api.Shared.Models.Parlor
{
    /// <summary>
    /// Data transfer object that can be used to create a new pen milking entry, by using the timings from a rotary parlor.
    /// </summary>
    public class PenMilkingEntryDto
    {
        #region Properties

        /// <summary>
        /// The ID of the parlor generating the data.
        /// </summary>
        public ulong ParlorId { get; set; }

        /// <summary>
        /// The ID of the pen that this milking is related to.
        /// </summary>
        public ulong PenId { get; set; }

        /// <summary>
        /// The total time the pen was milking in minutes.
        /// </summary>
        [Range(0, int.MaxValue)]
        public int? TotalTimeMinutes { get; set; }

        /// <summary>
        /// The start date this shift started.
        /// </summary>
        [Required]
        public DateTimeOffset? StartedAt { get; set; }

        /// <summary>
        /// The shift number. Typically 1,2,3
        /// </summary>
        [Range(1,int.MaxValue)]
        public int ShiftNumber { get; set; }

        /// <summary>
        /// The total milk collected.
        /// </summary>
        [Required]
        public int? TotalMilk { get; set; }

        /// <summary>
        /// The number of cows that were put in the pen.
        /// </summary>
        [Range(0, int.MaxValue)]
        public int? PenCount { get; set; }

        /// <summary>
        /// The number of cows that were milked.
        /// </summary>
        [Range(0,int.MaxValue)]
        public int? MilkedCount { get; set; }

        /// <summary>
        /// The number of stalls used.
        /// </summary>
        [Range(0, int.MaxValue)]
        public int? StallsUsed { get; set; }
        #endregion
    }
}
