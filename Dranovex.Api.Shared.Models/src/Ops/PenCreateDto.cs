using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Create body for a pen; the Is flags mark what the pen is used for.
    /// </summary>
    public class PenCreateDto
    {
        /// <summary>
        /// Required when %7BIsBullPen%7D is set.
        /// </summary>
        [Required]
        public ulong ZoneId { get; set; }

        /// <summary>
        /// If null, will use the zero-based index of the pen within the %7BZoneId%7D parent. and increment for all remaining pens from that index.
        /// </summary>
        public ushort? PenNumber { get; set; }

        /// <summary>
        /// Optional description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Required on a value type always passes, since an omitted value binds to zero.
        /// </summary>
        [Required]
        public ushort Capacity { get; set; }

        public bool IsBullPen { get; set; }

        public bool IsArtificialInseminationPen { get; set; }

        public bool IsMilkingPen { get; set; }

        public bool IsDryPen { get; set; }

        public bool IsHospitalPen { get; set; }

        public bool IsCalfPen { get; set; }

        public bool IsUserPen { get; set; }

        public bool IsEnabled { get; set; }
    }
}
