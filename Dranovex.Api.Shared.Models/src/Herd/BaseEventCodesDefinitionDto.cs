/*
 * Abstract base that holds an array of event codes for derived definitions.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public abstract class BaseEventCodesDefinitionDto
    {
        public int[] EventCodes { get; set; }
    }
}
