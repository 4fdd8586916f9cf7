/*
 * Generic lookup row made of a numeric id and a description.
 */
namespace Dranovex.Api.Shared.Models.Data {
    public class LookupTypeDto {
        public ulong Id { get; set; }
        public string Description { get; set; }
    }
}
