using System;
using Dranovex.Models.Parlor;

namespace Dranovex.Api.Shared.Models.Parlor.Heartbeat
{
    /// <summary>
    /// An abtract class with commonly used properties within Milking and Washing DTO.
    /// </summary>
    public abstract class BaseModeDto
    {
        /// <summary>
        /// Current total temperature in Celsius
        /// </summary>
        public decimal CurrentTemperature { get; set; }

        /// <summary>
        /// The minimum current temperature achived during milking time.
        /// </summary>
        public decimal MinimumTemperature { get; set; }

        /// <summary>
        /// The maximum current temperature achived during milking time.
        /// </summary>
        public decimal MaximumTemperature { get; set; }

        /// <summary>
        /// Parlor configured minimum amount of heated water allowed during wash cycle.
        /// </summary>
        public decimal MinimumAllowedTemperature { get; set; }

        /// <summary>
        /// Parlor configured maximum amount of heated water allowed during wash cycle.
        /// </summary>
        public decimal MaximumAllowedTemperature { get; set; }

        /// <summary>
        /// Alarm indicates whether to show minimum/maximum or no temperature widget or not.
        /// <seealso cref="TemperatureAlarm"/>.
        /// </summary>
        public TemperatureAlarm TemperatureAlarm { get; set; }

        /// <summary>
        /// Current total heated water use.
        /// </summary>
        public decimal CurrentTotal { get; set; }

        /// <summary>
        /// The current heated water flow. This needs to be multipled by 60
        /// and divide by current speed to get gallons per hour, which happens on
        /// the processing side.
        /// </summary>
        public decimal CurrentFlow { get; set; }

        /// <summary>
        /// Last wash temperature alarm \see <see cref="TemperatureAlarm"/> 
        /// </summary>
        public TemperatureAlarm LastWashAlarm { get; set; }

        /// <summary>
        /// Flag to indicate that last wash cycle completed successfully after which parlor went into Heading.
        /// </summary>
        public bool IsLastWashSuccessful { get; set; } = false;

        /// <summary>
        /// Last wash cycle temp time 
        /// </summary>
        public DateTimeOffset LastWashDate { get; set; }
    }
}
