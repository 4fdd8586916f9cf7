using System;
using Dranovex.Models.Interfaces;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Pen as returned; implements the entity interfaces for id, creation, update and enabled
    /// state.
    /// </summary>
    public class PenDto : IEntity, ICreateableEntity, IUpdateableEntity, IEnableableEntity
    {
        /// <example>123456</example>
        /// <remarks>Pen ID</remarks>
        public ulong Id { get; set; }

        /// <summary>
        /// Set when the pen is created.
        /// </summary>
        public DateTimeOffset CreatedAt { get; set; }

        /// <example>1</example>
        public ushort PenNumber { get; set; }

        /// <example>123456</example>
        /// <remarks>Zone/barn row ID  defining the location</remarks>
        public ulong ZoneId { get; set; }

        /// <example>BarnZone</example>
        /// <remarks>If %7BDairyFarmMapping%7D is null, %7BDairyBarnZoneMapping%7D is returned.</remarks>
        public int PenType { get; set; }

        /// <example>Description</example>
        public string Description { get; set; }

        /// <example>20</example>
        public ushort Capacity { get; set; }

        /// <summary>
        /// Usage flags that copy the create and update bodies.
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

        /// <summary>
        /// If the user is currently moving their milking setup.
        /// When moving barn layout, new pens are created,  invisible to the user until the
        /// move is complete
        /// </summary>
        public int ActualPenCount { get; set; }

        /// <summary>
        /// Null until the pen is first updated.
        /// </summary>
        public DateTimeOffset? UpdatedAt { get; set; }
    }
}
