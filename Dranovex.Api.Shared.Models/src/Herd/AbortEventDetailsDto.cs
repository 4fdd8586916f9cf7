/*
 * Extends the interval event details with data specific to an abortion, and the abortion date may
 * be absent.
 */
using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class AbortEventDetailsDto : IntervalEventDetailsDto
    {
        public DateTimeOffset? AbortionDate { get; set; }
        public string ReproductionCodeDescription { get; set; }
        public bool HasNewLactationStarted { get; set; }
    }
}
