/*
 * Has the same three string fields as DairyCowChangeResultDto, here for a validation outcome.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyCowChangeValidationResultDto
    {
        public string FieldName { get; set; }
        public string Violation { get; set; }
        public string Message { get; set; }
    }
}
