/*
 * Pairs an activity status with a result value whose dynamic shape is known only at runtime.
 */
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class ScheduledActivityResultDto {
        public ScheduledActivityStatus ActivityStatus { get; set; }
        public dynamic ResultValue { get; set; }
    }
}
