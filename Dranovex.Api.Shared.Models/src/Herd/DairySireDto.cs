/*
 * Returns a stored sire for a dairy: default label, name, ISO id, optional bull link, breed, stud
 * code with its company, sire type, international registration number, enabled and deleted flags,
 * and creation and update times.
 */
using System;
using Dranovex.Models;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairySireDto
    {
        public ulong Id { get; set; }

        public ulong DairyId { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public string SireDefault { get; set; }

        public string SireName { get; set; }

        public string IsoId { get; set; }

        public ulong? BullId { get; set; }

        public string Breed { get; set; }

        public int StudCode { get; set; }

        public SireType SireType { get; set; }

        public bool IsDeleted { get; set; }

        public bool IsEnabled { get; set; }

        public string InternationalRegistrationNumber { get; set; }

        public StudCodeCompanyDto StudCodeCompany { get; set; }
    }
}
