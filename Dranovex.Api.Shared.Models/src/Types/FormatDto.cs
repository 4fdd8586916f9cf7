/*
 * Wraps a single format string in an object.
 */
namespace Dranovex.Api.Shared.Models.Types
{
    public class FormatDto
    {
        public string Format { get; set; }
    }
}
