/*
 * Defines one cow item: number, type, value type, two integer operands, name, description, an
 * optional standard item number, and enabled and sound flags.
 */
using NodaTime.Extensions;
using Dranovex.Api.Shared.Extensions;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowItemDefinitionDto
    {
        [Required]
        public int ItemNumber { get; set; }
        [Required]
        public int ItemType { get; set; }
        public ItemValueType ItemValueType { get; set; }
        public int Op1 { get; set; }
        public int Op2 { get; set; }
        /// <summary>
        /// Name and Description fail validation when they are null, empty or whitespace only.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Name { get; set; }
        [Required(AllowEmptyStrings = false)]
        public string Description { get; set; }
        public int? StandardItemNumber { get; set; }
        public bool IsEnabled { get; set; }
        public bool PlaySound { get; set; }
    }
}
