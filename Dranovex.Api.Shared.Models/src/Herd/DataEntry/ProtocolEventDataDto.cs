/*
 * Extends move data, so every protocol event also carries a date, remark, technician and pen
 * number. It adds the protocol's name, number, type, duration, recheck and withdrawal days, and
 * details. Each day count is a nullable int, so it can be left unset.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class ProtocolEventDataDto : MoveEventDataDto
    {
        public string ProtocolName { get; set; }
        public int? ProtocolNumber { get; set; }
        public ProtocolType ProtocolType { get; set; }
        public int? DurationInDays { get; set; }
        public int? RecheckDays { get; set; }
        public int? MilkWithdrawalDays { get; set; }
        public int? BeefWithdrawalDays { get; set; }
        public IList<ProtocolDetailsDefinitionDto> Details { get; set; }
    }
}
