/*
 * Update body for a pen: its zone, capacity, description, type flags and enabled state; the pen
 * number is not part of it.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class PenUpdateDto
    {
        /// <summary>
        /// Required when %7BIsBullPen%7D is set.
        /// </summary>
        [Required]
        public ulong ZoneId { get; set; }

        /// <summary>
        /// As a ushort, capacity ranges from 0 through 65535.
        /// </summary>
        [Required]
        public ushort Capacity { get; set; }

        /// <summary>
        /// Optional description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Each type flag is a separate boolean, so several may be true together.
        /// </summary>
        public bool IsBullPen { get; set; }

        public bool IsArtificialInseminationPen { get; set; }

        public bool IsMilkingPen { get; set; }

        public bool IsDryPen { get; set; }

        public bool IsHospitalPen { get; set; }

        public bool IsCalfPen { get; set; }

        public bool IsUserPen { get; set; }

        /// <example>true</example>
        public bool IsEnabled { get; set; }
    }
}
