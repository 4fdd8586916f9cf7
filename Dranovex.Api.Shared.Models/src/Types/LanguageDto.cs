/*
 * A language with its ISO code and a description.
 */
namespace Dranovex.Api.Shared.Models.Types
{
    public class LanguageDto
    {
        public string IsoCode { get; set; }
        public string Description { get; set; }
    }
}
