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
        /// The private setter means external code cannot assign this, though a deserializer may
        /// still populate it.
        /// </summary>
        public DateTimeOffset? MilkWithdrawalDate { get; private set; }
        public DateTimeOffset? BeefWithdrawalDate { get; private set; }
    }
}
