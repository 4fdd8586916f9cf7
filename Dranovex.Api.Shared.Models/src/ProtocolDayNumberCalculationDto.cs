/*
 * Input for protocol day numbers: beef and milk withdrawal days, a duration in days, and the
 * animal tasks involved.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using NodaTime;

namespace Dranovex.Api.Shared.Models
{
    public class ProtocolDayNumberCalculationDto
    {
        public int BeefWithdrawalDays { get; set; }

        public int MilkWithdrawalDays { get; set; }

        public int DurationInDays { get; set; }

        public List<AnimalTaskInfoDto> AnimalTasks { get; set; }
    }
}
