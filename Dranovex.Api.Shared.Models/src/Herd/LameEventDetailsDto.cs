/*
 * Extends the diagnosis event details with lameness data: an optional quarter, diagnosis and
 * digital dermatitis stage, each paired with its description text. It also holds the affected
 * claws and a nullable vendor integration id, alongside the IVendorIntegrationEventDetails
 * interface it implements.
 */
using System.Collections.Generic;
using Dranovex.Api.Shared.Models.Herd.DataEntry;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class LameEventDetailsDto : DiagnosisEventDetailsDto, IVendorIntegrationEventDetails
    {
        public StandardQuarter? AffectedQuarter { get; set; }

        public string AffectedQuarterDescription { get; set; }

        public LameDiagnosisType? Diagnosis { get; set; }

        public string DiagnosisDescription { get; set; }

        public IList<AffectedClawDto> AffectedClaws { get; set; }

        public DigitalDermatitisStage? DigitalDermatitisStage { get; set; }

        public string DigitalDermatitisStageDescription { get; set; }

        public ulong? VendorIntegrationId { get; set; }
    }
}
