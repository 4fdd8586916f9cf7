/*
 * A state or province with its id, country code, its own code and name.
 */
namespace Dranovex.Api.Shared.Models.Types
{
    public class StateDto
    {
        public ulong Id { get; set; }
        public string CountryCode { get; set; }
        public string StateProvCode { get; set; }
        public string Name { get; set; }
    }
}
