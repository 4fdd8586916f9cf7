/*
 * Describes one sire for a dairy: its names, ISO id, breed, stud code and timestamps.
 */
using System;

namespace Dranovex.Mobile.Data.Entities
{
    public class Sire
    {
        public ulong Id { get; set; }

        public ulong DairyId { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public string SireDefault { get; set; }

        public string SireName { get; set; }

        public string IsoId { get; set; }

        public string Breed { get; set; }

        /// <summary>
        /// An int, so it reads zero when no stud code was given.
        /// </summary>
        public int StudCode { get; set; }
    }
}
