/*
 * Defines one vet code: its number, name, description, value, enabled flag, constraints and the
 * event codes it covers.
 */
using System.Collections.Generic;

namespace Dranovex.Mobile.Data.Entities
{
    public class VetCodeDefinition
    {
        public int VetCode { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int Value { get; set; }

        public bool IsEnabled { get; set; }

        public IList<ConstraintDefinition> Constraints { get; set; }

        public int[] EventCodes { get; set; }
    }
}
