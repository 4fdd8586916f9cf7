/*
 * Holds a lighter record of one animal than Cow: ReproductionCode is a plain int and the pen is a
 * number rather than a Pen object, it adds a DeathDate, and it lacks Cow's derived type and
 * status.
 */
using System;

namespace Dranovex.Mobile.Data.Entities
{
    public class CowSummary
    {
        public ulong Id { get; set; }

        public int CowNumber { get; set; }

        public ulong DairyId { get; set; }

        public string Name { get; set; }

        public int ReproductionCode { get; set; }

        public string Breed { get; set; }

        public bool Male { get; set; }

        public int CurrentLactation { get; set; }

        public int PenNumber { get; set; }

        public bool Alive { get; set; }

        public DateTimeOffset? SoldDate { get; set; }

        public DateTimeOffset? DeathDate { get; set; }

        public DateTimeOffset? BirthDate { get; set; }
    }
}
