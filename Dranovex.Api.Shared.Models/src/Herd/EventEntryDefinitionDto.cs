namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System.Collections.Generic;
    using Dranovex.Models.Herd;

    /// <summary>
    /// Describes an event login group
    /// </summary>
    public class EventEntryDefinitionDto
    {
        /// <summary>
        /// Event name
        /// </summary>
        public string EventName { get; set; }

        /// <summary>
        /// Event code
        /// </summary>
        public int EventCode { get; set; }

        /// <summary>
        /// Standard event code
        /// </summary>
        public StandardEventCode? StandardEventCode { get; set; }

        /// <summary>
        /// Statement for the event
        /// </summary>
        public string Statement { get; set; }

        /// <summary>
        /// Expanded statement for the event
        /// </summary>
        public string ExpandedStatement { get; set; }

        /// <summary>
        /// Description of the event
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Highlight colour
        /// </summary>
        public string BackgroundColor { get; set; }

        /// <summary>
        /// Foreground colour
        /// </summary>
        public string ForegroundColor { get; set; }

        /// <summary>
        /// List of items for this event login
        /// </summary>
        public IList<ItemEntryDefinitionDto> Items { get; set; }

        /// <summary>
        /// List of protocols for this event login
        /// </summary>
        public IList<ProtocolDefinitionDto> Protocols { get; set; }

        /// <summary>
        /// The minimum threshold before disease occurrence reaches 'high'
        /// </summary>
        public int? IncidenceAlertThreshold { get; set; }

        /// <summary>
        /// The estimated opportunity cost for an animal with this event
        /// </summary>
        public decimal? EstimatedOpportunityCost { get; set; }
    }
}
