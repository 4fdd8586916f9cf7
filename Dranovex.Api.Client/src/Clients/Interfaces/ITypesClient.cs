/*
 * Refit contract for the reference lists the client needs, such as company, dairy, zone and
 * address types, languages, formats, countries and states, breeds and event codes. Every call is a
 * GET under /types that returns a CollectionDto. Most items are LookupTypeDto, while permissions,
 * support vendors, languages, formats, countries, states, breeds and item types have their own
 * DTOs. Only a few calls take arguments, and because none of them appears in a route, they all go
 * in the query string.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Data;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Types;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface ITypesClient
    {
        /// <summary>
        ///     Get Company types
        /// </summary>
        /// <returns></returns>
        [Get("/types/companytypes")]
        Task<RestResult<CollectionDto<LookupTypeDto>>> GetCompanyTypesAsync();
        /// <summary>
        ///     Get Dairy types
        /// </summary>
        /// <returns></returns>
        [Get("/types/dairytypes")]
        Task<RestResult<CollectionDto<LookupTypeDto>>> GetDairyTypesAsync(bool liteOnly = false);
        /// <summary>
        ///     Get list of differnet Dairy Permissions
        /// </summary>
        /// <returns></returns>
        [Get("/types/dairypermissions")]
        Task<RestResult<CollectionDto<DairyPermissionDto>>> GetDairyPermissionsAsync();

        [Get("/types/zonetypes")]
        Task<RestResult<CollectionDto<LookupTypeDto>>> GetZoneTypesAsync();
        /// <summary>
        /// Integration types come from their own route, separate from the zone types above.
        /// </summary>
        [Get("/types/zoneintegrationtypes")]
        Task<RestResult<CollectionDto<LookupTypeDto>>> GetZoneIntegrationTypesAsync();

        /// <summary>
        ///     Get list of different Address Types
        /// </summary>
        /// <returns></returns>
        [Get("/types/addresstypes")]
        Task<RestResult<CollectionDto<LookupTypeDto>>> GetAddressTypesAsync();

        /// <summary>
        /// User types are plain LookupTypeDto items, like most of the lists here.
        /// </summary>
        [Get("/types/usertypes")]
        Task<RestResult<CollectionDto<LookupTypeDto>>> GetUserTypesAsync();

        /// <summary>
        ///     gets support vendor types
        /// </summary>
        /// <returns></returns>
        [Get("/types/supportvendors")]
        Task<RestResult<CollectionDto<SupportVendorDto>>> GetSupportVendorTypesAsync();

        /// <summary>
        /// Record processing center types are a parameterless lookup like the others.
        /// </summary>
        [Get("/types/dairyrecordprocessingcentertypes")]
        Task<RestResult<CollectionDto<LookupTypeDto>>> GetDairyRecordProcessingCenterTypesAsync();

        [Get("/types/measurementsystemtypes")]
        Task<RestResult<CollectionDto<LookupTypeDto>>> GetMeasurementSystemTypesAsync();

        /// <summary>
        ///     Get Language Types
        /// </summary>
        /// <returns></returns>
        [Get("/types/languages")]
        Task<RestResult<CollectionDto<LanguageDto>>> GetLanguagesAsync(DairyProductType productType = DairyProductType.Vac);

        /// <summary>
        /// Like GetLanguagesAsync, productType defaults to DairyProductType.Vac and is sent as a
        /// query value, so callers working with other product types must pass it explicitly.
        /// </summary>
        [Get("/types/commandlinelanguages")]
        Task<RestResult<CollectionDto<LanguageDto>>> GetCommandLineLanguagesAsync(DairyProductType productType = DairyProductType.Vac);

        /// <summary>
        ///     Get Date Formats
        /// </summary>
        /// <returns></returns>
        [Get("/types/dateformats")]
        Task<RestResult<CollectionDto<FormatDto>>> GetDateFormatsAsync();
        /// <summary>
        ///     Get Time Formats
        /// </summary>
        /// <returns></returns>
        [Get("/types/timeformats")]
        Task<RestResult<CollectionDto<FormatDto>>> GetTimeFormatsAsync();

        /// <summary>
        ///     Get list of countries/states/provinces for cities to reference.
        /// </summary>
        /// <returns></returns>
        [Get("/types/countries")]
        Task<RestResult<CollectionDto<CountryDto>>> GetCountriesAsync();

        /// <summary>
        /// countryCode is sent as a query string value to pick the country whose states are
        /// returned.
        /// </summary>
        [Get("/types/states")]
        Task<RestResult<CollectionDto<StateDto>>> GetStatesAsync(string countryCode);
        /// <summary>
        ///     Get Message Types
        /// </summary>
        /// <returns></returns>
        [Get("/types/messagestypes")]
        Task<RestResult<CollectionDto<LookupTypeDto>>> GetMessagesTypesAsync();

        /// <summary>
        ///     Get Message Entity Types
        /// </summary>
        /// <returns></returns>
        [Get("/types/messageentitytypes")]
        Task<RestResult<CollectionDto<LookupTypeDto>>> GetMessageEntityTypesAsync();

        /// <summary>
        /// Report source types and visualization types are flat lookups with no scoping arguments.
        /// </summary>
        [Get("/types/reportsourcetypes")]
        Task<RestResult<CollectionDto<LookupTypeDto>>> GetReportSourceTypesAsync();

        [Get("/types/visualizationtypes")]
        Task<RestResult<CollectionDto<LookupTypeDto>>> GetVisualizationTypesAsync();

        /// <summary>
        /// Feeding strategies here are a global list, not the per-dairy data under the
        /// feedingstrategies routes.
        /// </summary>
        [Get("/types/dairyfeedingstrategies")]
        Task<RestResult<CollectionDto<LookupTypeDto>>> GetDairyFeedingStrategiesAsync();

        /// <summary>
        /// Breeds come back as AnimalBreedDto rather than LookupTypeDto.
        /// </summary>
        [Get("/types/cattlebreeds")]
        Task<RestResult<CollectionDto<AnimalBreedDto>>> GetCattleBreedsAsync();

        /// <summary>
        /// Item types return ItemTypeMetadataDto items instead of plain lookups.
        /// </summary>
        [Get("/types/itemtypes")]
        Task<RestResult<CollectionDto<ItemTypeMetadataDto>>> GetItemTypesAsync();

        /// <summary>
        /// This product type list takes no arguments and does not depend on the DairyProductType
        /// default used by the language calls.
        /// </summary>
        [Get("/types/dairyproducttypes")]
        Task<RestResult<CollectionDto<LookupTypeDto>>> GetDairyProductTypesAsync();

        /// <summary>
        /// Standard event codes and standard item numbers are both delivered as LookupTypeDto
        /// lists.
        /// </summary>
        [Get("/types/standardeventcodes")]
        Task<RestResult<CollectionDto<LookupTypeDto>>> GetStandardEventCodesAsync();

        [Get("/types/standarditemnumbers")]
        Task<RestResult<CollectionDto<LookupTypeDto>>> GetStandardItemNumbersAsync();
    }
}
