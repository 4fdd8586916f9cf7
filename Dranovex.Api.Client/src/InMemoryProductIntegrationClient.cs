/*
 * Stands in for the product integration service with a dictionary held in memory, keyed by
 * integration id. Deletion is a soft flag: delete and undelete flip IsDeleted on the stored
 * object, and every read skips flagged entries. Post adds only new keys and put replaces only
 * existing ones, and calls on unknown keys do nothing. The include flags are not used, and company
 * id filters only in GetCompanyProductIntegrationsAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client
{
    public class InMemoryProductIntegrationClient : IProductIntegrationClient
    {
        /// <summary>
        /// Entries are never removed, only flagged; put swaps the stored value under the same key.
        /// </summary>
        private IDictionary<string, ProductIntegrationDto> _inMemoryProductsDatabase;

        public InMemoryProductIntegrationClient()
        {
            _inMemoryProductsDatabase = new Dictionary<string, ProductIntegrationDto>();
        }

        /// <summary>
        /// Deleted entries are left out whatever includeDeleted says, and no other filter applies.
        /// </summary>
        public async Task<IList<ProductIntegrationDto>> GetAllProductIntegrationsAsync(bool includeDeleted = true,
            bool includeDisabled = true, bool includeInvisible = true)
        {
            return await Task.FromResult(_inMemoryProductsDatabase.Values.Where(x => !x.IsDeleted).ToList()); 
        }

        public async Task<IList<ProductIntegrationDto>> GetCompanyProductIntegrationsAsync(ulong companyId,
            bool includeDeleted = true, bool includeDisabled = true, bool includeInvisible = true)
        {
            return await Task.FromResult(_inMemoryProductsDatabase.Values.Where(x => !x.IsDeleted && x.CompanyId == companyId).ToList());
        }

        /// <summary>
        /// Returns null both for an unknown id and for a soft-deleted one, so callers cannot tell
        /// the two cases apart.
        /// </summary>
        public async Task<ProductIntegrationDto> GetProductIntegrationAsync(string productIntegrationId,
            bool includeDisabled = true, bool includeInvisible = true)
        {
            var key = GetDatabaseKey(productIntegrationId);

            if (_inMemoryProductsDatabase.ContainsKey(key))
            {
                var productIntegration = _inMemoryProductsDatabase[key];
                if (productIntegration.IsDeleted)
                {
                    return null;
                }

                return await Task.FromResult(productIntegration);
            }

            return null;
        }

        public async Task PostProductIntegrationAsync(ulong companyId, ProductIntegrationUpsertDto productIntegrationUpsertDto)
        {
            // The key comes from the converted DTO's Id, and an existing key leaves the stored
            // entry untouched.
            var productIntegration = (ProductIntegrationDto)productIntegrationUpsertDto;
            var key = GetDatabaseKey(productIntegration.Id);

            if (!_inMemoryProductsDatabase.ContainsKey(key))
            {
                _inMemoryProductsDatabase.Add(key, productIntegration);
                await Task.FromResult(productIntegration);
            }

        }

        public async Task PutProductIntegrationAsync(ulong companyId, string productIntegrationId,
            ProductIntegrationUpsertDto productIntegrationUpsertDto)
        {
            // The key is taken from the DTO's Id, not from productIntegrationId, so that argument
            // does not choose the entry.
            var productIntegration = (ProductIntegrationDto)productIntegrationUpsertDto;
            var key = GetDatabaseKey(productIntegration.Id);
            if (_inMemoryProductsDatabase.ContainsKey(key))
            {
                // Remove then Add replaces the stored object, so references handed out earlier
                // keep their old values.
                _inMemoryProductsDatabase.Remove(key);
                _inMemoryProductsDatabase.Add(key, productIntegration);
                await Task.FromResult(productIntegration);
            }
        }

        public async Task DeleteProductIntegrationAsync(ulong companyId, string productIntegrationId)
        {
            var key = GetDatabaseKey(productIntegrationId);
            if (_inMemoryProductsDatabase.ContainsKey(key))
            {
                var productInegration = _inMemoryProductsDatabase[key];
                // Mutates the stored object in place, so any reference returned earlier also sees
                // the flag.
                productInegration.IsDeleted = true;
                await Task.FromResult(productInegration);
            }
        }

        public async Task UndeleteProductIntegrationAsync(ulong companyId, string productIntegrationId)
        {
            var key = GetDatabaseKey(productIntegrationId);
            if (_inMemoryProductsDatabase.ContainsKey(key))
            {
                var productInegration = _inMemoryProductsDatabase[key];
                productInegration.IsDeleted = false;
                await Task.FromResult(productInegration);
            }
        }

        public async Task UploadProductIntegrationLogoAsync(string productIntegrationId, string fileExtension, int type, byte[] body)
        {
            await Task.FromResult(string.Empty);
        }

        /// <summary>
        /// A null id maps to the empty-GUID string, so all entries with a null id share one slot.
        /// </summary>
        private string GetDatabaseKey(string productId) => productId ?? Guid.Empty.ToString() ?? "";
    }
}
