/*
 * Reads lookup and reference lists from the REST API under the "types" route: address, company,
 * dairy, user and zone types, permissions, vendors, languages, formats, countries and states,
 * message and report types, breeds, item types and standard codes. Each method is a single GET
 * through the injected IRestClient and returns its RestResult as is. Most paths are fixed strings.
 * Only the dairy-type, language and state calls vary, through a query parameter or a path segment,
 * so those are the calls where the argument changes what the server sees.
 */
#region Using Directives

using System.Threading.Tasks;

using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Data;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Types;
using Dranovex.Models.Ops;

#endregion

namespace Dranovex.Api.Client.Clients
{
    public class TypesClient : ITypesClient
    {
        private const string BaseUri = "types";
        private readonly IRestClient _restClient;

        /// <summary>
        /// The client is the only state; no lookup list is cached here, so each call goes to the
        /// server again.
        /// </summary>
        public TypesClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<CollectionDto<LookupTypeDto>>> GetAddressTypesAsync()
        {
            return await _restClient.GetAsync<CollectionDto<LookupTypeDto>>("types/address");
        }

        public async Task<RestResult<CollectionDto<LookupTypeDto>>> GetCompanyTypesAsync()
        {
            return await _restClient.GetAsync<CollectionDto<LookupTypeDto>>("types/company");
        }

        public async Task<RestResult<CollectionDto<LookupTypeDto>>> GetDairyTypesAsync(bool liteOnly = false)
        {
            // A bool interpolates as "True" or "False", so the default sends
            // "types/dairy?liteOnly=False".
            return await _restClient.GetAsync<CollectionDto<LookupTypeDto>>($"{BaseUri}/dairy?liteOnly={liteOnly}");
        }

        public async Task<RestResult<CollectionDto<DairyPermissionDto>>> GetDairyPermissionsAsync()
        {
            // Returns DairyPermissionDto items rather than the generic LookupTypeDto used by most
            // lists here.
            return await _restClient.GetAsync<CollectionDto<DairyPermissionDto>>("types/dairyPermissions");
        }

        public async Task<RestResult<CollectionDto<SupportVendorDto>>> GetSupportVendorTypesAsync()
        {
            return await _restClient.GetAsync<CollectionDto<SupportVendorDto>>("types/supportVendors");
        }

        public async Task<RestResult<CollectionDto<LookupTypeDto>>> GetDairyRecordProcessingCenterTypesAsync()
        {
            // Fixed route "types/drpc".
            return await _restClient.GetAsync<CollectionDto<LookupTypeDto>>("types/drpc");
        }

        public async Task<RestResult<CollectionDto<LookupTypeDto>>> GetUserTypesAsync()
        {
            return await _restClient.GetAsync<CollectionDto<LookupTypeDto>>("types/user");
        }

        public async Task<RestResult<CollectionDto<LookupTypeDto>>> GetZoneTypesAsync()
        {
            return await _restClient.GetAsync<CollectionDto<LookupTypeDto>>("types/zone");
        }

        public async Task<RestResult<CollectionDto<LookupTypeDto>>> GetZoneIntegrationTypesAsync()
        {
            // Integration kinds for zones, read from a route separate from the zone types above.
            return await _restClient.GetAsync<CollectionDto<LookupTypeDto>>("types/zoneIntegration");
        }

        public async Task<RestResult<CollectionDto<LookupTypeDto>>> GetMeasurementSystemTypesAsync()
        {
            return await _restClient.GetAsync<CollectionDto<LookupTypeDto>>("types/measurementSystems");
        }

        public async Task<RestResult<CollectionDto<LanguageDto>>> GetLanguagesAsync(DairyProductType productType = DairyProductType.Dairy)
        {
            // An enum interpolates as its member name, so the default sends
            // "types/language?productType=Dairy"; a value that is not a defined member would be
            // sent as its number.
            return await _restClient.GetAsync<CollectionDto<LanguageDto>>($"{BaseUri}/language?productType={productType}");
        }

        public async Task<RestResult<CollectionDto<LanguageDto>>> GetCommandLineLanguagesAsync(DairyProductType productType = DairyProductType.Dairy)
        {
            // Same query as the language list, under the "commandline" sub-route.
            return await _restClient.GetAsync<CollectionDto<LanguageDto>>($"{BaseUri}/language/commandline?productType={productType}");
        }

        public async Task<RestResult<CollectionDto<FormatDto>>> GetDateFormatsAsync()
        {
            // Date and time formats come back as FormatDto items from two separate routes.
            return await _restClient.GetAsync<CollectionDto<FormatDto>>("types/dateFormats");
        }

        public async Task<RestResult<CollectionDto<FormatDto>>> GetTimeFormatsAsync()
        {
            return await _restClient.GetAsync<CollectionDto<FormatDto>>("types/timeFormats");
        }

        public async Task<RestResult<CollectionDto<CountryDto>>> GetCountriesAsync()
        {
            return await _restClient.GetAsync<CollectionDto<CountryDto>>("types/countries");
        }

        public async Task<RestResult<CollectionDto<StateDto>>> GetStatesAsync(string countryCode)
        {
            // The country code is concatenated without escaping, so it must be a single path
            // segment; "US" gives "types/countries/US/states". A null code concatenates as empty
            // and gives "types/countries//states".
            return await _restClient.GetAsync<CollectionDto<StateDto>>("types/countries/" + countryCode + "/states");
        }

        public async Task<RestResult<CollectionDto<LookupTypeDto>>> GetMessagesTypesAsync()
        {
            return await _restClient.GetAsync<CollectionDto<LookupTypeDto>>("types/messageTypes");
        }

        public async Task<RestResult<CollectionDto<LookupTypeDto>>> GetMessageEntityTypesAsync()
        {
            // Entity kinds a message can refer to, read separately from the message types above.
            return await _restClient.GetAsync<CollectionDto<LookupTypeDto>>("types/messageEntityTypes");
        }

        public async Task<RestResult<CollectionDto<LookupTypeDto>>> GetReportSourceTypesAsync()
        {
            return await _restClient.GetAsync<CollectionDto<LookupTypeDto>>("types/reportSourceTypes");
        }

        public async Task<RestResult<CollectionDto<LookupTypeDto>>> GetVisualizationTypesAsync()
        {
            // Visualization kinds, read from their own fixed route like the report source types
            // above.
            return await _restClient.GetAsync<CollectionDto<LookupTypeDto>>("types/visualizationTypes");
        }

        public async Task<RestResult<CollectionDto<LookupTypeDto>>> GetDairyFeedingStrategiesAsync()
        {
            return await _restClient.GetAsync<CollectionDto<LookupTypeDto>>("types/feedingStrategies");
        }

        public async Task<RestResult<CollectionDto<AnimalBreedDto>>> GetCattleBreedsAsync()
        {
            // Returns AnimalBreedDto items from "types/cattleBreeds".
            return await _restClient.GetAsync<CollectionDto<AnimalBreedDto>>("types/cattleBreeds");
        }

        public async Task<RestResult<CollectionDto<ItemTypeMetadataDto>>> GetItemTypesAsync()
        {
            // Item types sit one level deeper, under "types/herd/itemTypes", and return metadata
            // DTOs.
            return await _restClient.GetAsync<CollectionDto<ItemTypeMetadataDto>>("types/herd/itemTypes");
        }

        public async Task<RestResult<CollectionDto<LookupTypeDto>>> GetDairyProductTypesAsync()
        {
            return await _restClient.GetAsync<CollectionDto<LookupTypeDto>>("types/dairyProductTypes");
        }

        public async Task<RestResult<CollectionDto<LookupTypeDto>>> GetStandardEventCodesAsync()
        {
            // Standard event codes and standard item numbers are both returned as LookupTypeDto
            // lists from two fixed routes.
            return await _restClient.GetAsync<CollectionDto<LookupTypeDto>>("types/standardEventCodes");
        }
        public async Task<RestResult<CollectionDto<LookupTypeDto>>> GetStandardItemNumbersAsync()
        {
            return await _restClient.GetAsync<CollectionDto<LookupTypeDto>>("types/standardItemNumbers");
        }
    }
}
