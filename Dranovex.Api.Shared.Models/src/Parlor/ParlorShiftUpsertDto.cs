/*
 * Input for writing a parlor shift. Pens are given as ids, where ParlorShiftDto carries PenDto
 * objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Parlor;

namespace Dranovex.Api.Shared.Models.Parlor
{
    public class ParlorShiftUpsertDto
    {
        public ParlorShiftType ShiftType { get; set; }

        public bool IsFirstShift { get; set; }

        /// <summary>
        /// Nullable so that Required can detect a missing value; a plain TimeSpan would default to
        /// zero and pass.
        /// </summary>
        [Required]
        public TimeSpan? StartTime { get; set; }

        public TimeSpan? EndTime { get; set; }

        public IList<ulong> MilkParlorShiftsPensIds { get; set; }
    }
}
