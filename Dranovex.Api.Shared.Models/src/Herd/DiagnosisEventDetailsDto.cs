using System;
using Dranovex.Api.Shared.Validation;
using Dranovex.Models;
using Dranovex.Models.Herd;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Herd
{
    /// <summary>
    /// Protocol event details with withdrawal dates that have private setters.
    /// </summary>
    public class DiagnosisEventDetailsDto : ProtocolEventDetailsDto
    {
        /// <summary>
        /// Has a public setter, so the dates can be assigned and deserialized.
        /// </summary>
        public DateTimeOffset? MilkWithdrawalDate { get; set; }
        public DateTimeOffset? BeefWithdrawalDate { get; set; }
    }
}
