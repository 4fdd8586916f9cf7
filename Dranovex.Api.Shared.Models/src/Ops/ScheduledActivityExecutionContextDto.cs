/*
 * Carries one optional EventDate, which is null when no date is given.
 */
using System;

namespace Dranovex.Api.Shared.Models.Ops {
    public class ScheduledActivityExecutionContextDto {
        public DateTimeOffset? EventDate { get; set; }
    }
}
