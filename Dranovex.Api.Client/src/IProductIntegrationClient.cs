/*
 * Refit interface for product integration endpoints, in which Refit builds each HTTP call from the
 * route attribute. It fills each placeholder from the method parameter of the same name and sends
 * [Body] arguments as the request body. Reads return DTOs directly, while writes return a bare
 * Task. Routes are relative, so the configured base address supplies the prefix, and renaming a
 * parameter without its placeholder breaks the route.
 */
using System.Net.Http;
using Refit;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client
{
    public interface IProductIntegrationClient
    {
        /// <summary>
        /// All three flags default to true, so a call with no arguments also asks for deleted,
        /// disabled and invisible integrations.
        /// </summary>
        [Get("/?includeDeleted={includeDeleted}&includeDisabled={includeDisabled}&includeInvisible={includeInvisible}")]
        Task<IList<ProductIntegrationDto>> GetAllProductIntegrationsAsync(bool includeDeleted = true, bool includeDisabled = true,
            bool includeInvisible = true);

        [Get("/companies/{companyId}?includeDeleted={includeDeleted}&includeDisabled={includeDisabled}&includeInvisible={includeInvisible}")]
        Task<IList<ProductIntegrationDto>> GetCompanyProductIntegrationsAsync(ulong companyId, bool includeDeleted = true, bool includeDisabled = true,
            bool includeInvisible = true);

        /// <summary>
        /// Unlike the list calls, this one has no includeDeleted flag, and productIntegrationId is
        /// a string rather than a numeric id.
        /// </summary>
        [Get("/{productIntegrationId}?includeDisabled={includeDisabled}&includeInvisible={includeInvisible}")]
        Task<ProductIntegrationDto> GetProductIntegrationAsync(string productIntegrationId, 
            bool includeDisabled = true, bool includeInvisible = true);

        [Post("/companies/{companyId}")]
        Task PostProductIntegrationAsync(ulong companyId, 
            [Body]ProductIntegrationUpsertDto productIntegrationDto);

        [Put("/{productIntegrationId}/companies/{companyId}")]
        Task PutProductIntegrationAsync(ulong companyId, string productIntegrationId, 
            [Body]ProductIntegrationUpsertDto productIntegrationDto);

        [Delete("/{productIntegrationId}/companies/{companyId}")]
        Task DeleteProductIntegrationAsync(ulong companyId, string productIntegrationId);

        [Put("/{productIntegrationId}/companies/{companyId}/undelete")]
        Task UndeleteProductIntegrationAsync(ulong companyId, string productIntegrationId);

        /// <summary>
        /// The logo goes as raw bytes in the body, with the file extension and an integer type in
        /// the query string.
        /// </summary>
        [Put("/{productIntegrationId}/logos?fileExtension={fileExtension}&type={type}")]
        Task UploadProductIntegrationLogoAsync(string productIntegrationId, string fileExtension, int type, [Body]byte[] body);
    }
}
