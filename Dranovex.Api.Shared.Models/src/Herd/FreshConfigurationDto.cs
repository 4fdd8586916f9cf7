namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System;
    using global::System.Collections.Generic;

    /// <summary>
    /// Item-number rules applied at a fresh event; each tuple pairs a source item number with a
    /// target item number.
    /// </summary>
    public class FreshConfigurationDto
    {
        /// <summary>
        /// Used to validate the data points populated on the fresh event
        /// </summary>
        public IList<int> InvalidItems { get; set; } = new List<int>();

        /// <summary>
        /// Used to update the following events if any the dams data points were zeroed out
        /// </summary>
        public IList<int> ItemsToBeZeroed { get; set; }

        /// <summary>
        /// Used to update the following events if any of the dams data points were moved to previous lactation
        /// </summary>
        public IList<Tuple<int, int>> ItemsToBeMovedToPreviousLactation { get; set; }

        /// <summary>
        /// Used to update the following events if any of the dams data points were moved to the calf
        /// </summary>
        public IList<Tuple<int, int>> ItemsToBeMovedFromDamToCalf { get; set; }

        /// <summary>
        /// Contains the item numbers to prompt for the dam
        /// </summary>
        public IList<int> ItemsToBePromptedForEachCow { get; set; }

        /// <summary>
        /// Contains the item numbers to prompt for the calf
        /// </summary>
        public IList<int> ItemsToBePromptedForEachCalf { get; set; }

        /// <summary>
        /// Used to add together data points located on the dam and the calf
        /// </summary>
        public IList<Tuple<int, int>> ItemsToBeAddedTogether { get; set; }
    }
}
