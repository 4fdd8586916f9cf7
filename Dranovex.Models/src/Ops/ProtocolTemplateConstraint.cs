using Dranovex.Models.Herd;

namespace Dranovex.Models.Ops
{
    /// <summary>
    /// Represents an item number value that must be present to allow template generation.
    /// @see DairyProtocolLibraries</summary>
    public class ProtocolTemplateConstraint
    {
        /// <summary>
        /// The StandardItemNumber that represents the constraint.</summary>
        public StandardItemNumber StandardItemNumber { get; set; }

        /// <summary>
        /// The comparison operator to use when converting Value to a CowItem.</summary>
        public string Operator { get; set; }

        /// <summary>
        /// If CowItem is true, the raw JSON for the value will be converted into a CowItem via comparing StandardItemNumber with Operator.
        /// Otherwise, it will be a raw value.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Whether value should be converted into a CowItem using Operator or used as a raw value.</summary>
        public bool ValueIsItem { get; set; }
    }
}
