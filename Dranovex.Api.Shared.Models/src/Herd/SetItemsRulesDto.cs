/*
 * Options for setting items: required items are validated unless this is turned off, and the other
 * two switches default to false.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class SetItemsRulesDto
    {
        public bool ValidateRequiredItems { get; set; } = true;
        public bool IgnoreUndefinedItems { get; set; }
        public bool ExcludeUnchangedItems { get; set; }
    }
}
