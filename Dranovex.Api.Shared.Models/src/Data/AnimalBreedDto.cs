/*
 * Lookup entry pairing a breed's display name with its code.
 */
namespace Dranovex.Api.Shared.Models.Data {
    public class AnimalBreedDto {
        public string Name { get; set; }
        public string BreedCode { get; set; }
    }
}
