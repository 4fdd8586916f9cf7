/*
 * Holds the changeable parts of an item definition: name, description, standard item number,
 * operands and sound flag. ItemNumber, ItemType and IsEnabled are not part of it.
 */
using NodaTime.Extensions;
using Dranovex.Api.Shared.Extensions;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowItemDefinitionUpdateDto
    {
        [Required(AllowEmptyStrings = false)]
        public string Name { get; set; }
        public string Description { get; set; }
        public int? StandardItemNumber { get; set; }
        public int Op1 { get; set; }
        public int Op2 { get; set; }
        public bool PlaySound { get; set; }
    }
}
