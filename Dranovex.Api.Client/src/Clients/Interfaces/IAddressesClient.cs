using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    /// <summary>
    /// Addresses API client, calls Dranovex api via REST.
    /// </summary>
    public interface IAddressesClient
    {
        /// <summary>
        /// Get address for a dairy.
        /// </summary>
        /// <param name="dairyId">The id of the dairy</param>
        /// <param name="addressType">The address type to get</param>
        /// <returns>Address for address type provided</returns>
        [Get("/dairy/{dairyId}/addresses/{addressType}")]
        Task<RestResult<AddressDto>> GetDairyAddressAsync(ulong dairyId, AddressType addressType);

        /// <summary>
        /// Updates a dairy address type.
        /// </summary>
        /// <param name="dairyId">The id of the dairy</param>
        /// <param name="addressType">The type of address to update</param>
        /// <param name="addressDto">The address to update</param>
        /// <returns>Success result</returns>
        [Put("/dairy/{dairyId}/addresses/{addressType}")]
        Task<RestResult<bool>> UpdateDairyAddressAsync(ulong dairyId, AddressType addressType, AddressDto addressDto);

        /// <summary>
        /// Get address for a zone and zone dairy.
        /// </summary>
        /// <param name="dairyId">The id of the dairy</param>
        /// <param name="zoneId">The id of the dairy in the zone</param>
        /// <param name="addressType">The address type to get</param>
        /// <returns>Address for address type provided</returns>
        [Get("/dairy/{dairyId}/addresses/zone/{zoneId}/{addressType}")]
        Task<RestResult<AddressDto>> GetZoneAddressAsync(ulong dairyId, ulong zoneId, AddressType addressType);

        /// <summary>
        /// Updates a address type to a dairy that is in a Zone.
        /// </summary>
        /// <param name="dairyId">The id of the dairy</param>
        /// <param name="zoneId">The id of the dairy in the zone</param>
        /// <param name="addressType">The type of address to update</param>
        /// <param name="addressDto">The address to update</param>
        /// <returns>Success result</returns>
        [Put("/dairy/{dairyId}/addresses/zone/{zoneId}/{addressType}")]
        Task<RestResult<bool>> UpdateZoneAddressAsync(ulong dairyId, ulong zoneId, AddressType addressType, AddressDto addressDto);

        /// <summary>
        /// Get the logged in users address by address type
        /// </summary>
        /// <param name="addressType">The address type to get</param>
        /// <returns>the logged in users address of address type</returns>
        [Get("/user/addresses/{addressType}")]
        Task<RestResult<AddressDto>> GetMyAddressAsync(AddressType addressType);

        /// <summary>
        /// Updates the addres for a logged in user
        /// </summary>
        /// <param name="addressType">The type of address to update</param>
        /// <param name="addressDto">The address to update</param>
        /// <returns>Success result</returns>
        [Put("/user/addresses/{addressType}")]
        Task<RestResult<bool>> UpdateMyAddressAsync(AddressType addressType, AddressDto addressDto);

        /// <summary>
        /// Get the default company primary or billing address.
        /// </summary>
        /// <param name="companyId">The id of the company</param>
        /// <param name="addressType">The address type to get</param>
        /// <returns>Address for address type provided</returns>
        [Get("/company/{companyId}/addresses/{addressType}")]
        Task<RestResult<AddressDto>> GetCompanyAddressAsync(ulong companyId, AddressType addressType);

        /// <summary>
        /// Updates a primary as billing address of a company.
        /// </summary>
        /// <param name="companyId">The id of the company</param>
        /// <param name="addressType">The type of address to update</param>
        /// <param name="addressDto">The address to update</param>
        /// <returns>Success result</returns>
        [Put("/company/{companyId}/addresses/{addressType}")]
        Task<RestResult<bool>> UpdateCompanyAddressAsync(ulong companyId, AddressType addressType, AddressDto addressDto);
    }
}
