/*
 * Adds a lameness diagnosis to protocol event data: an optional diagnosis type and dermatitis
 * stage, plus the affected claws. Each claw lists the hoof zones involved.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class LameDiagnosisDataDto : ProtocolEventDataDto
    {
        public LameDiagnosisType? Diagnosis { get; set; }
        public IList<AffectedClawDto> AffectedClaws { get; set; }
        public DigitalDermatitisStage? DigitalDermatitisStage { get; set; }
    }

    public class AffectedClawDto
    {
        public ClawNumber Claw { get; set; }
        public IList<HoofZone> HoofZones { get; set; }
    }
}
