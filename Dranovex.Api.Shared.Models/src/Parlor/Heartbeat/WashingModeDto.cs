using Dranovex.Models.Parlor;

namespace Dranovex.Api.Shared.Models.Parlor.Heartbeat
{
    /// <summary>
    /// The parlor status while in washing mode.
    /// </summary>
    public class WashingModeDto : BaseModeDto
    {
        /// <summary>
        /// The wash cycle currently running.
        /// </summary>
        public WashCycle CurrentWashCycle { get; set; }
    }
}
