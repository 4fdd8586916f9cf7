/*
 * A stored parlor shift with its number, type, start time, optional end time, timestamps and the
 * pens assigned to it as full PenDto objects.
 */
using System;
using System.Collections.Generic;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Parlor;

namespace Dranovex.Api.Shared.Models.Parlor
{
    public class ParlorShiftDto
    {
        public ulong Id { get; set; }

        public ulong ParlorId { get; set; }

        public int ShiftNumber { get; set; }

        public ParlorShiftType ShiftType { get; set; }

        public TimeSpan StartTime { get; set; }

        /// <summary>
        /// Nullable, so a shift may have a start and no end.
        /// </summary>
        public TimeSpan? EndTime { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public IList<PenDto> MilkParlorShiftsPens { get; set; }
    }
}
