/*
 * Describes one pen: its number, its zone, type, capacity, a set of kind flags, whether it is
 * enabled, its timestamps and a description.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Data.Entities
{
    public class Pen
    {
        public ulong Id { get; set; }

        /// <summary>
        /// A ushort, so it ranges from 0 to 65535, while HerdChange and ProtocolAction keep pen
        /// numbers as int.
        /// </summary>
        public ushort PenNumber { get; set; }

        public ulong ZoneId { get; set; }

        public int PenType { get; set; }

        /// <summary>
        /// Also a ushort, capping the stored capacity at 65535.
        /// </summary>
        public ushort Capacity { get; set; }

        public bool IsDryPen { get; set; }

        public bool IsMilkingPen { get; set; }

        public bool IsBullPen { get; set; }

        public bool IsArtificialInseminationPen { get; set; }

        public bool IsHospitalPen { get; set; }

        public bool IsCalfPen { get; set; }

        public bool IsUserPen { get; set; }

        public bool IsEnabled { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public string Description { get; set; }
    }
}
