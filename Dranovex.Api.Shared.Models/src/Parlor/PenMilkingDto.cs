using System;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Shared.Models.Parlor
{
    /// <summary>
    /// Data transfer object for <see cref="Models.Parlor.PenMilking"/>.
    /// </summary>
    public class PenMilkingDto
    {
        #region Properties

        /// <summary>
        /// The Id of the pen milking
        /// </summary>
        public ulong Id { get; set; }

        /// <summary>
        /// The ID of the parlor generating the data.
        /// </summary>
        public ulong ParlorId { get; set; }

        /// <summary>
        /// The Pen identifier from which the records were coming.
        /// </summary>
        public ulong PenId { get; set; }
        
        /// <summary>
        /// The date this data was created.
        /// </summary>
        public DateTimeOffset CreatedAt { get; set; }

        /// <summary>
        /// The date this data was last updated.
        /// </summary>
        public DateTimeOffset? UpdatedAt { get; set; }

        /// <summary>
        /// The shift number. Typically 1,2,3
        /// </summary>
        public int ShiftNumber { get; set; }

        /// <summary>
        /// The date of the report.
        /// </summary>
        public DateTimeOffset ReportDate { get; set; }

        /// <summary>
        /// The parlor number of the milking system that generated this record.
        /// </summary>
        public int ParlorNumber { get; set; }

        /// <summary>
        /// The PenNumber1Based pen of the parlor, not the pen id.
        /// </summary>
        public int PenNumber { get; set; }

        /// <summary>
        /// The total milk collected, in selected unit system
        /// </summary>
        public int TotalMilk { get; set; }

        /// <summary>
        /// The milk per hour.
        /// </summary>
        public double MilkPerHour { get; set; }

        /// <summary>
        /// The milk per cow.
        /// </summary>
        public double MilkPerCow { get; set; }

        /// <summary>
        /// The number of cows that were put in the pen.
        /// </summary>
        public int PenCount { get; set; }

        /// <summary>
        /// The number of cows that were milked.
        /// </summary>
        public int MilkedCount { get; set; }

        /// <summary>
        /// The Cows per Hour.
        /// </summary>
        public int CowsPerHour { get; set; }

        /// <summary>
        /// The total time the pen was milking in minutes.
        /// </summary>
        public int TotalTimeMinutes { get; set; }

        /// <summary>
        /// The start date this shift started.
        /// </summary>
        public DateTimeOffset StartedAt { get; set; }

        /// <summary>
        /// The end date this shift ended in
        /// </summary>
        public DateTimeOffset EndedAt { get; set; }

        /// <summary>
        /// Gets the maximum temperature.
        /// </summary>
        public double MaximumTemperature { get; set; }
        
        /// <summary>
        /// The stalls used during this milking shift
        /// </summary>
        public int StallsUsed { get; set; }

        /// <summary>
        /// Calculated properties based on the milking, milking and cows per hour and stalls used.
        /// </summary>
        public double CowsPerStallPerHour { get; set; }
        
        /// <summary>
        /// Calculated properties based on the total milk, milking time and stalls used.
        /// </summary>
        public double MilkPerStallPerHour { get; set; }

        /// <summary>
        /// How much milk has been produced in a minute using the total weight and the total time this pen was milking in minutes.
        /// </summary>
        public double AverageMilkPerMinute { get; set; }

        /// <summary>
        /// Average duration of milking sessions
        /// </summary>
        public double AverageMilkingDuration { get; set; }

        /// <summary>
        /// Avergae milking pulsation deviation (0-100)
        /// </summary>
        public double AverageMilkingDeviation { get; set; }
        
        /// <summary>
        /// How many times have there been unidentified animals during this milking shift
        /// </summary>
        public int UnidentifiedAnimals { get; set; }

        /// <summary>
        /// The pen that this record is related to. 
        /// </summary>
        public PenDto Pen { get; set; }
        #endregion
    }
}
