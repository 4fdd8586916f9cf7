/*
 * Plain data describing one event entry: its identity, display text and colours, and the item
 * definitions and protocols it carries. StandardEventCode is nullable, so an event can have an
 * EventCode without a standard code.
 */
using System.Collections.Generic;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Domain.Mapper.CustomDto
{
    public class EventEntryDefinitionCustomDto
    {
        public string EventName { get; set; }
        public int EventCode { get; set; }
        public StandardEventCode? StandardEventCode { get; set; }
        public string Statement { get; set; }
        public string ExpandedStatement { get; set; }
        public string BackgroundColor { get; set; }
        public string ForegroundColor { get; set; }
        public IList<ItemEntryDefinitionCustomDto> Items { get; set; }
        public IList<ProtocolDefinitionDto> Protocols { get; set; }
    }
}
