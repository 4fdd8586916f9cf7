using Dranovex.Api.Shared.Extensions;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ConstraintDefinitionDto
    {
        public int ItemNumber { get; set; }
        public string Operator { get; set; }
        public object Value { get; set; }
        /// <summary>
        /// When true, Value names another item to compare with instead of a literal.
        /// </summary>
        public bool ValueIsItem { get; set; }
        public string DisplayValue { get; set; }
    }
}
