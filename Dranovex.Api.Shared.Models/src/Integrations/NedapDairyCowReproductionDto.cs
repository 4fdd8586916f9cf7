/*
 * Extends the dairy animal data for Nedap integrations with two responder identifiers held as
 * strings and an optional do-not-breed date.
 */
using System;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Shared.Models.Integrations
{    
    public class NedapDairyCowReproductionDto : DairyAnimalDto
    {
        public string NedapResponder1 { get; set; }
        public string NedapResponder2 { get; set; }
        public DateTimeOffset? DoNotBreedDate { get; set; }
    }
}
