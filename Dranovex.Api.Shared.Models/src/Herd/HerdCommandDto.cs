namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System;
    using global::System.Linq;
    using Herd;

    /// <summary>
    /// Parent DTO encapsulating all details of a Herd Command as submitted from a client
    /// </summary>
    public class HerdCommandDto
    {
        /// <summary>
        /// The search statement.
        /// </summary>
        public string Statement { get; set; }

        /// <summary>
        /// The action override statement.
        /// </summary>
        public string Action { get; set; }

        /// <summary>
        /// The expanded statement.
        /// </summary>
        public string ExpandedStatement { get; set; }

        /// <summary>
        /// The command's switches
        /// </summary>
        public string Switches;

        /// <summary>
        /// If item #[Fresh] is entered followed by a set of conditions, these are the conditions for 'for'
        /// </summary>
        public ItemConditionsDto ForItemConditions;

        /// <summary>
        /// If item #[Fresh] is entered followed by a set of switches, these are the list of By Items
        /// </summary>
        public global::System.Collections.Generic.IList<ItemReferenceDto> ByItems;

        /// <summary>
        /// If item #[Fresh] is entered followed by a set of switches, these are the list of Down By Items
        /// </summary>
        public global::System.Collections.Generic.IList<ItemReferenceDto> DownByItems;

        /// <summary>
        /// The parameters of the appended query required to solve this statement plus the statement minus this appended query.
        /// </summary>
        public HerdQueryConditionsDto QueryConditions;

        /// <summary>
        /// The chart settings of the command.
        /// </summary>
        public CommandChartSettingsDto ChartSettings;
    }
}
