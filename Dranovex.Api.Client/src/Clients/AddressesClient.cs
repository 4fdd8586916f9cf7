/*
 * Reads and writes addresses for four owners (a company, a dairy, a zone within a dairy, and the
 * current user) by calling an injected IRestClient. Each owner has a Get method and an Update
 * method that share one route ending in address/{addressType}. The Get returns the AddressDto from
 * the response. The Update PUTs the DTO to the same route and reduces the typed reply to a
 * RestResult<bool>. No state is kept beyond the rest client.
 */
using System.Threading.Tasks;

using Refit;

using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients
{
    public class AddressesClient : IAddressesClient
    {
        /// <summary>
        /// Shared transport; every request made by this class, with whatever headers the rest
        /// client holds, goes through this instance.
        /// </summary>
        private readonly IRestClient _restClient;

        #region constructors

        public AddressesClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        #endregion constructors

        #region methods
        public async Task<RestResult<AddressDto>> GetCompanyAddressAsync(ulong companyId, AddressType addressType)
        {
            // The enum is written into the route by its member name, so companyId 7 gives
            // "companies/7/address/" followed by that name.
            var url = $"companies/{companyId}/address/{addressType}";
            return await _restClient.GetAsync<AddressDto>(url);
        }
        public async Task<RestResult<bool>> UpdateCompanyAddressAsync(ulong companyId, AddressType addressType,
            AddressDto addressDto)
        {
            var url = $"companies/{companyId}/address/{addressType}";
            // The reply is read as an AddressDto and then converted, so callers get only a boolean
            // result instead of the updated address.
            return (await _restClient.PutAsync<AddressDto>(url, addressDto)).ToBooleanRestResult();
        }

        public async Task<RestResult<AddressDto>> GetDairyAddressAsync(ulong dairyId, AddressType addressType)
        {
            var url = $"dairies/{dairyId}/address/{addressType}";
            return await _restClient.GetAsync<AddressDto>(url);
        }
        public async Task<RestResult<bool>> UpdateDairyAddressAsync(ulong dairyId, AddressType addressType,
            AddressDto addressDto)
        {
            var url = $"dairies/{dairyId}/address/{addressType}";
            return (await _restClient.PutAsync<AddressDto>(url, addressDto)).ToBooleanRestResult();
        }

        public async Task<RestResult<AddressDto>> GetZoneAddressAsync(ulong dairyId, ulong zoneId, AddressType addressType)
        {
            // Zones sit under their dairy in the route, so both ids are needed to reach a zone's
            // address.
            var url = $"dairies/{dairyId}/zones/{zoneId}/address/{addressType}";
            return await _restClient.GetAsync<AddressDto>(url);
        }
        public async Task<RestResult<bool>> UpdateZoneAddressAsync(ulong dairyId, ulong zoneId, AddressType addressType,
            AddressDto addressDto)
        {
            var url = $"dairies/{dairyId}/zones/{zoneId}/address/{addressType}";
            return (await _restClient.PutAsync<AddressDto>(url, addressDto)).ToBooleanRestResult();
        }

        public async Task<RestResult<AddressDto>> GetMyAddressAsync(AddressType addressType)
        {
            // This route carries no owner id, unlike the other three pairs.
            var url = $"my/address/{addressType}";
            return await _restClient.GetAsync<AddressDto>(url);
        }
        public async Task<RestResult<bool>> UpdateMyAddressAsync(AddressType addressType, AddressDto addressDto)
        {
            var url = $"my/address/{addressType}";
            return (await _restClient.PutAsync<AddressDto>(url, addressDto)).ToBooleanRestResult();
        }
        #endregion
    }
}
