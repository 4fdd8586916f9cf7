/*
 * A country with its numeric id, country code and name.
 */
namespace Dranovex.Api.Shared.Models.Types
{
    public class CountryDto
    {
        public ulong Id { get; set; }
        public string CountryCode { get; set; }
        public string Name { get; set; }
    }
}
