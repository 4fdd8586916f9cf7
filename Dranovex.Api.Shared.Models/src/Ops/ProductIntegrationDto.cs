/*
 * Stored product integration: the upsert fields plus a string Id, owning company, deleted flag and
 * audit times, with DateTimeOffset fully qualified.
 */
namespace Dranovex.Api.Shared.Models.Ops
{
    public class ProductIntegrationDto : ProductIntegrationUpsertDto
    {
        public string Id { get; set; }
            
        public ulong CompanyId { get; set; }
        
        public bool IsDeleted { get; set; }
        
        public global::System.DateTimeOffset CreatedAt { get; set; }
        
        public global::System.DateTimeOffset? UpdatedAt { get; set; }
    }
}
