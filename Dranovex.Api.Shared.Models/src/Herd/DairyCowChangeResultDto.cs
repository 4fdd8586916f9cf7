/*
 * Reports one field-level error from a cow change; DairyCowInsertResultDto.Errors holds a list of
 * these.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyCowChangeResultDto
    {
        public string FieldName { get; set; }
        public string Violation { get; set; }
        public string Message { get; set; }
    }
}
