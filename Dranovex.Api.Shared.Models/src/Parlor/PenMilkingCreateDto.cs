using System;
using System.ComponentModel.DataAnnotations;
namespace Dranovex.Api.Shared.Models.Parlor
{
    /// <summary>
    /// Data transfer object for creating <see cref="Models.Parlor.PenMilking"/>.
    /// </summary>
    public class PenMilkingCreateDto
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
        /// The shift number. Typically 1,2,3
        /// </summary>
        public int ShiftNumber { get; set; }

        /// <summary>
        /// The date of the report.
        /// </summary>
        public DateTimeOffset ReportDate { get; set; }

        /// <summary>
        /// The gets the stall count.
        /// </summary>
        public int StallCount { get; set; }

        /// <summary>
        /// The number of stalls that are being used.
        /// </summary>
        public int StallsUsed { get; set; }

        /// <summary>
        /// The PenNumber1Based pen of the parlor, NOT the pen id.
        /// </summary>
        public ushort PenNumber { get; set; }

        /// <summary>
        /// The total milk collected.
        /// </summary>
        public double TotalMilk { get; set; }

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
        /// The date this shift ended.
        /// </summary>
        public DateTimeOffset EndedAt { get; set; }

        /// <summary>
        /// Gets the pen gap.
        /// </summary>
        public int PenGap { get; set; }

        /// <summary>
        /// Gets the deviation.
        /// </summary>
        public int Deviation { get; set; }

        /// <summary>
        /// Gets the maximum temperature.
        /// </summary>
        public double MaximumTemperature { get; set; }

        /// <summary>
        /// Gets the peak flow.
        /// </summary>
        public double PeakFlow { get; set; }

        /// <summary>
        /// Gets the Seconds per stall per Turn
        /// </summary>
        /// <remarks>Not defined and not used at the moment</remarks>
        public double AvgTimeLowFlow { get; set; }

        /// <summary>
        /// Gets the avg flow.
        /// </summary>
        public double AvgFlow { get; set; }

        /// <summary>
        /// Gets the flow15.
        /// </summary>
        public double Flow15 { get; set; }

        /// <summary>
        /// Gets the flow30.
        /// </summary>
        public double Flow30 { get; set; }

        /// <summary>
        /// Gets the flow60.
        /// </summary>
        public double Flow60 { get; set; }

        /// <summary>
        /// Gets the flow120.
        /// </summary>
        public double Flow120 { get; set; }

        /// <summary>
        /// Gets the Milk per Stall per hour
        /// </summary>
        public double MilkPerStallPerHour { get; set; }

        /// <summary>
        /// The total reattaches.
        /// </summary>
        public double TotalReattaches { get; set; }

        /// <summary>
        /// Gets the conductivity.
        /// </summary>
        public double Conductivity { get; set; }

        /// <summary>
        /// Gets the Cows Milked per Stall per Hour
        /// </summary>
        public double CowsPerStallPerHour { get; set; }

        /// <summary>
        /// Gets or sets the percent unit on time.
        /// </summary>
        public double PercentUnitOnTime { get; set; }

        /// <summary>
        /// Gets or sets the error summary.
        /// </summary>
        public string ErrorSummary { get; set; }

        /// <summary>
        /// The total number of animals unidentified during this milking
        /// </summary>
        public int UnidentifiedAnimals { get; set; }

        /// <summary>
        /// The total duration of milking sessions (in minutes)
        /// </summary>
        public double TotalMilkingDuration { get; set; }
        #endregion
    }
}
