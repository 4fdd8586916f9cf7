namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System;
    using global::System.Collections.Generic;
    using Dranovex.Models.Herd;
    using Newtonsoft.Json;

    /// <summary>
    /// Definition of one data-entry item, with its type, constraints and choices; Constraints goes
    /// through ItemConstraintsDtoConverter, so its subtype survives a round trip only if its
    /// minimum field is present.
    /// </summary>
    public class ItemEntryDefinitionDto
    {
        /// <summary>
        /// Item Name
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// Item Number
        /// </summary>
        public int ItemNumber { get; set; }

        /// <summary>
        /// Label
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// ValueType
        /// </summary>
        public ItemValueType ValueType { get; set; }

        /// <summary>
        /// Value
        /// </summary>
        public Object Value { get; set; }

        /// <summary>
        /// Gets or sets the constraints.
        /// </summary>
        /// <value>The constraints.</value>
        [JsonConverter(typeof(ItemConstraintsDtoConverter))]
        public ItemConstraintsDto Constraints { get; set; }

        /// <summary>
        /// Entry Type
        /// </summary>
        public ItemEntryType EntryType { get; set; }

        /// <summary>
        /// Choices
        /// </summary>
        public IList<ChoiceDefinitionDto> Choices { get; set; }

        /// <summary>
        /// IsStored (a Herd Item cannot be overwritten, a Cow Item will be updated)
        /// </summary>
        public bool IsStored { get; set; }

        /// <summary>
        /// IsProtected
        /// </summary>
        public bool IsProtected { get; set; }
    }
}
