/*
 * Describes one violation found on a cow change: the field name, the violation and a message.
 */
using Dranovex.Api.Shared.Extensions;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowChangeValidationResultDto
    {
        public string FieldName { get; set; }
        public string Violation { get; set; }
        public string Message { get; set; }
    }
}
