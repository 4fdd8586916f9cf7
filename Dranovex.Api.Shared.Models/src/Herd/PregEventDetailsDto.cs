/*
 * Interval event details for a pregnancy, with an optional conception date and the conception
 * sire.
 */
using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class PregEventDetailsDto : IntervalEventDetailsDto
    {
        public DateTimeOffset? ConceptionDate { get; set; }

        public SireDto ConceptionSire { get; set; }
    }
}
