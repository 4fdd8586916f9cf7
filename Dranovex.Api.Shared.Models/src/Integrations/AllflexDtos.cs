/*
 * Shapes animal data for Allflex integrations. A reproduction record extends the dairy animal data
 * with two sire preferences, a do-not-breed date and the last heat date. Two flat records carry a
 * sort gate code or a sort code with sort date, each keyed by id, cow number, electronic id and
 * SCR transponder.
 */
using System;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Integrations
{    
    public class AllflexDairyCowReproductionDto : DairyAnimalDto
    {
        public SireDto SirePreference1 { get; set; }
        public SireDto SirePreference2 { get; set; }
        public DateTimeOffset? DoNotBreedDate { get; set; }
        /// <summary>
        /// SCRTag is a plain int, so it reads 0 when it was never set.
        /// </summary>
        public int SCRTag { get; set; }
        public DateTimeOffset? LastHeatDate { get; set; }
    }

    public class AllflexDairyCowSortGateDto
    {
        public ulong Id { get; set; }
        public int CowNumber { get; set; }
        public string ElectronicId { get; set; }
        public int SCRTransponder { get; set; }

        /// <summary>
        /// A single byte, so the sort gate code ranges from 0 to 255.
        /// </summary>
        public byte SortGateCode { get; set; }
    }

    public class AllflexDairyCowSortLedDto
    {
        public ulong Id { get; set; }
        public int CowNumber { get; set; }
        public string ElectronicId { get; set; }
        public int SCRTransponder { get; set; }
        public DateTimeOffset? SortDate { get; set; }
        public byte SortCode { get; set; }
    }
}
