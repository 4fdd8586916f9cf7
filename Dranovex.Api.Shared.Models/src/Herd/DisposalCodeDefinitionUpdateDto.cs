/*
 * Update input whose Description is a public field rather than a property.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class DisposalCodeDefinitionUpdateDto
    {
        public string Description;
    }
}
