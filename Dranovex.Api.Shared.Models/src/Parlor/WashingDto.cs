using System;
using Dranovex.Models.Parlor;

namespace Dranovex.Api.Shared.Models.Parlor
{
    /// <summary>
    /// Data transfer model for model <see cref="Models.Parlor.Washing"/>
    /// </summary>
    public class WashingDto
    {
        /// <summary>
        /// The Id.
        /// </summary>
        public ulong Id { get; set; }

        /// <summary>
        /// The identifier for parlor.
        /// </summary>
        public ulong ParlorId { get; set; }

        /// <summary>
        /// The date this data was created.
        /// </summary>
        public DateTimeOffset CreatedAt { get; set; }

        /// <summary>
        /// The time, this data was last updated.
        /// </summary>
        public DateTimeOffset? UpdatedAt { get; set; }

        /// <summary>
        /// The shift number.
        /// </summary>
        public int ShiftNumber { get; set; }

        /// <summary>
        /// The date of the report.
        /// </summary>
        public DateTimeOffset ReportDate { get; set; }

        /// <summary>
        /// The washup phase.
        /// </summary>
        public WashCycle WashupPhase { get; set; }

        /// <summary>
        /// The total flow.
        /// </summary>
        public double TotalFlow { get; set; }

        /// <summary>
        /// The total time in minutes.
        /// </summary>
        public int TotalTimeMinutes { get; set; }

        /// <summary>
        ///  The start time.
        /// </summary>
        public DateTimeOffset StartedAt { get; set; }

        /// <summary>
        /// The end time.
        /// </summary>
        public DateTimeOffset EndedAt { get; set; }

        /// <summary>
        /// Minimum temperature achived during wash cycle.
        /// </summary>
        public int MinimumTemperature { get; set; }

        /// <summary>
        /// Maximum temperature achived during wash cycle.
        /// </summary>
        public int MaximumTemperature { get; set; }

        /// <summary>
        /// The flow per minute.
        /// </summary>
        public int FlowPerMinute { get; set; }
    }
}
