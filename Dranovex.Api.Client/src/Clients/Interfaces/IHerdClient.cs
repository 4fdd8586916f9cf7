/*
 * Declares the HTTP calls for cows and herd data in a dairy, implemented by Refit. The calls read,
 * create, patch, delete and restore a cow, and look up, find and search animals, sires and donors.
 * They also read a cow's items, events, test days, lactations, milkings and pen changes, add milk
 * weights, and check and insert cows in bulk. The rest fetch dashboards, ancestry and the next cow
 * number. Parameters marked [Body(UrlEncoded)] travel as form-url-encoded bodies, and those marked
 * [Query] are flattened into the query string. Several reads (events, milk weights, pen changes)
 * use POST.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IHerdClient
    {
        [Get("/dairies/{dairyId}/cows/{dairyCowId}")]
        Task<RestResult<CowDto>> GetCowAsync(ulong dairyId, ulong dairyCowId);

        /// <summary>
        /// Creates one cow with PUT on the cows collection; the bulk insert is
        /// CreateDairyCowsAsync.
        /// </summary>
        [Put("/dairies/{dairyId}/cows")]
        Task<RestResult<CowDto>> CreateCowAsync(ulong dairyId, DairyCowCreateDto cowCreateDto);

        /// <summary>
        /// Reads milking performance for the lactation that the route fixes as last.
        /// </summary>
        [Get("/dairies/{dairyId}/cows/{dairyCowId}/lactations/last/milking-performance")]
        Task<RestResult<CowMilkingPerformanceDto>> GetCowMilkingPerformanceAsync(ulong dairyId, ulong dairyCowId);

        /// <summary>
        /// Widgets for the given outgoing integration come back untyped, as a collection of
        /// objects.
        /// </summary>
        [Get("/dairies/{dairyId}/cows/{dairyCowId}/widgets/{outgoingIntegrationId}")]
        Task<RestResult<CollectionDto<object>>> GetCowWidgetsAsync(ulong dairyId, ulong dairyCowId,
            ulong outgoingIntegrationId);

        /// <summary>
        /// ids, the query DTO and the conditions DTO all go into the query string. penNumber and
        /// onlyAlive are not placeholders and go as query values too. onlyAlive is sent as true
        /// unless the caller overrides it.
        /// </summary>
        [Get("/dairies/{dairyId}/cows/lookup")]
        Task<RestResult<QueryResultDto<CowLookupDto>>> GetCowsLookupAsync(ulong dairyId,
            [Query(Format = "")] int[] ids, [Query(Format = "")] QueryDto queryDto,
            [Query(Format = "")] HerdQueryConditionsDto queryConditionsDto, int? penNumber,
            bool onlyAlive = true);

        /// <summary>
        /// page and pageSize go in the query string, while the find text is the form-url-encoded
        /// body of the POST.
        /// </summary>
        [Post("/dairies/{dairyId}/cows/find")]
        Task<RestResult<QueryResultDto<DairyCowIdentityDto>>> FindCowsAsync(ulong dairyId,
            [Query(Format = "")] int page, [Query(Format = "")] int pageSize,
            [Body(BodySerializationMethod.UrlEncoded)] string find);

        /// <summary>
        /// limit goes in the query string, and the search DTO is the form-url-encoded body.
        /// </summary>
        [Post("/dairies/{dairyId}/cows/search")]
        Task<RestResult<QueryResultDto<DairyCowIdentityDto>>> SearchDairyCowsAsync(ulong dairyId,
            [Body(BodySerializationMethod.UrlEncoded)] DairyCowIdentitySearchDto queryString, [Query] int limit);

        [Post("/dairies/{dairyId}/sires/search")]
        Task<RestResult<CollectionDto<DairySireDto>>> SearchDairySiresAsync(ulong dairyId,
            [Body(BodySerializationMethod.UrlEncoded)] string find, [Query] int limit);

        /// <summary>
        /// Beyond find and limit, it takes the herd statuses, an optional property to search on,
        /// and includeDeleted, none of which appears in the route.
        /// </summary>
        [Post("/dairies/{dairyId}/donors/search")]
        Task<RestResult<CollectionDto<DairyCowIdentityDto>>> SearchDonorsAsync(ulong dairyId,
            [Body(BodySerializationMethod.UrlEncoded)] string find, [Query] int limit,
            IList<DairyCowHerdStatus> statuses, DairyCowIdentityProperty? searchProperty, bool includeDeleted);

        /// <summary>
        /// Returns the cow's items for the ids in cowItemIds, which travel in the query string.
        /// </summary>
        [Get("/dairies/{dairyId}/cows/{dairyCowId}/items")]
        Task<RestResult<CollectionDto<CowItemDto>>> GetCowItemsAsync(ulong dairyId, ulong dairyCowId,
            [Query(Format = "")] int[] cowItemIds);

        /// <summary>
        /// eventCodes uses CollectionFormat.Multi, so each code repeats the key: codes A and B give
        /// eventCodes=A&amp;eventCodes=B. lactation is optional.
        /// </summary>
        [Post("/dairies/{dairyId}/cows/{dairyCowId}/cowevents")]
        Task<RestResult<QueryResultDto<CowEventDto>>> GetCowEventsAsync(ulong dairyId, ulong dairyCowId,
            [Query(Format = "")] int? lactation, [Query(CollectionFormat.Multi)] List<StandardEventCode> eventCodes,
            int page, int pageSize);

        /// <summary>
        /// Pages the same way as the events call, but with a GET, and lactation may be null.
        /// </summary>
        [Get("/dairies/{dairyId}/cows/{dairyCowId}/cowTestDays")]
        Task<RestResult<QueryResultDto<CowTestDayDto>>> GetCowTestDaysAsync(ulong dairyId, ulong dairyCowId,
            int? lactation, int page, int pageSize);

        [Get("/dairies/{dairyId}/cows/{dairyCowId}/cowprevlacts")]
        Task<RestResult<CollectionDto<CowPrevLactDto>>> GetCowPrevLactsAsync(ulong dairyId, ulong dairyCowId);

        [Get("/dairies/{dairyId}/cows/{dairyCowId}/milkProductionDailySummaries")]
        Task<RestResult<DailyMilkProductionDto>> GetCowDailyMilkAsync(ulong dairyId, ulong dairyCowId);

        /// <summary>
        /// A POST carrying HerdQueryConditionsDto that returns milk weights. AddMilkingsAsync
        /// shares this route and verb but sends a list of weights as a form-url-encoded body.
        /// </summary>
        [Post("/dairies/{dairyId}/cows/{dairyCowId}/milkWeights")]
        Task<RestResult<QueryResultDto<CowMilkWeightDto>>> GetCowMilkWeightsAsync(ulong dairyId, ulong dairyCowId,
            HerdQueryConditionsDto queryParameters);

        /// <summary>
        /// Reads pen transfers by POST with the same conditions DTO as the milk weights call.
        /// </summary>
        [Post("/dairies/{dairyId}/cows/{dairyCowId}/penChanges")]
        Task<RestResult<CollectionDto<CowPenTransferDto>>> GetCowPenChangesAsync(ulong dairyId, ulong dairyCowId,
            HerdQueryConditionsDto queryParameters);

        /// <summary>
        /// Overloaded with the one-argument GetHerdOverviewAsync below. This form hits
        /// cow-overview, takes an optional zone as a query value and returns an untyped object. The
        /// other form hits overview and returns a DashboardOverviewDto.
        /// </summary>
        [Get("/dairies/{dairyId}/cow-overview")]
        Task<RestResult<object>> GetHerdOverviewAsync(ulong dairyId, [Query(Format = "")] ulong? zoneId);

        /// <summary>
        /// A multipart POST whose UploadFile goes in a part named file. It returns an UploadDto
        /// from the upload-url-intent route, not the updated cow.
        /// </summary>
        [Multipart]
        [Post("/dairies/{dairyId}/cows/{dairyCowId}/profile-picture/upload-url-intent")]
        Task<RestResult<UploadDto>> UpdateAnimalProfilePictureAsync(ulong dairyId, ulong dairyCowId,
            [AliasAs("file")] UploadFile file);

        [Get("/dairies/{dairyId}/overview")]
        Task<RestResult<DashboardOverviewDto>> GetHerdOverviewAsync(ulong dairyId);

        /// <summary>
        /// IParlorClient declares a method with the same name and route.
        /// </summary>
        [Get("/dairies/{dairyId}/hydrated-overview")]
        Task<RestResult<HydratedDashboardDefinitionDto>> GetHydratedOverviewAsync(ulong dairyId);

        /// <summary>
        /// Sends a DairyCowPatchDto and receives the same type back.
        /// </summary>
        [Patch("/dairies/{dairyId}/cows/{dairyCowId}")]
        Task<RestResult<DairyCowPatchDto>> PatchDairyCowAsync(ulong dairyId, ulong dairyCowId,
            DairyCowPatchDto dairyCowPatchDto);

        [Delete("/dairies/{dairyId}/cows/{dairyCowId}")]
        Task<RestResult<bool>> DeleteDairyCowAsync(ulong dairyId, ulong dairyCowId);

        /// <summary>
        /// Uses the same PATCH route as PatchDairyCowAsync and differs only in sending no DTO.
        /// </summary>
        [Patch("/dairies/{dairyId}/cows/{dairyCowId}")]
        Task<RestResult<bool>> UndeleteDairyCowAsync(ulong dairyId, ulong dairyCowId);

        [Delete("/dairies/{dairyId}/cows/{dairyCowId}/profile-picture")]
        Task<RestResult<bool>> DeleteAnimalProfilePictureAsync(ulong dairyId, ulong dairyCowId);

        /// <summary>
        /// Sends the proposed cow changes as a form-url-encoded list and returns check results;
        /// inserting is the separate CreateDairyCowsAsync call.
        /// </summary>
        [Post("/dairies/{dairyId}/cows/check")]
        Task<RestResult<CollectionDto<AddAnimalCheckResultsDto>>> CheckCowsAsync(ulong dairyId,
            [Body(BodySerializationMethod.UrlEncoded)]
            List<CowChangeDataDto> cowChanges);

        [Post("/dairies/{dairyId}/cows/insert")]
        Task<RestResult<DairyCowInsertDataDto>> CreateDairyCowsAsync(ulong dairyId,
            [Body(BodySerializationMethod.UrlEncoded)]
            List<DairyCowCreateForBulkInsertionDto> dairyCows);

        /// <summary>
        /// Returns an IList&lt;CowMilkWeightBaseDto&gt;, the same type it sends.
        /// </summary>
        [Post("/dairies/{dairyId}/cows/{dairyCowId}/milkWeights")]
        Task<RestResult<IList<CowMilkWeightBaseDto>>> AddMilkingsAsync(ulong dairyId, ulong dairyCowId,
            [Body(BodySerializationMethod.UrlEncoded)]
            IList<CowMilkWeightBaseDto> cowMilkWeightsDto);

        /// <summary>
        /// Daily milking history, paged by PaginationQueryDto in the query string.
        /// </summary>
        [Get("/dairies/{dairyId}/cows/{dairyCowId}/milkings")]
        Task<RestResult<QueryResultDto<CowDailyMilkingHistoryDto>>> GetHistoricalMilkingsAsync(ulong dairyId,
            ulong dairyCowId, [Query(Format = "")] PaginationQueryDto paginationQueryDto);

        /// <summary>
        /// Both the event conditions DTO and the paging DTO are flattened into the query string.
        /// </summary>
        [Get("/dairies/{dairyId}/events")]
        Task<RestResult<QueryResultDto<HerdEventDto>>> GetHerdEventsAsync(ulong dairyId,
            [Query(Format = "")] HerdEventsQueryConditionsDto herdEventQueryConditionsDto,
            [Query(Format = "")] PaginationQueryDto paginationQueryDto);

        [Get("/dairies/{dairyId}/next-cow-number")]
        Task<RestResult<CowNumberDto>> GetNextCowNumberAsync(ulong dairyId);

        /// <summary>
        /// The conditions, paging and ordering DTOs are all flattened into a single query string.
        /// </summary>
        [Get("/dairies/{dairyId}/cow-identities")]
        Task<RestResult<QueryResultDto<MinimalDairyCowIdentityDto>>> GetDairyAnimalIdentitiesAsync(ulong dairyId,
            [Query(Format = "")] DairyCowsQueryConditionsDto queryConditionsDto,
            [Query(Format = "")] PaginationQueryDto paginationQueryDto,
            [Query(Format = "")] ItemOrderingDto itemOrderingDto);

        /// <summary>
        /// Herd-wide counterpart of GetCowDailyMilkAsync: it returns a collection instead of one
        /// DTO, filtered by the conditions in the query string.
        /// </summary>
        [Get("/dairies/{dairyId}/milkProductionDailySummaries")]
        Task<RestResult<CollectionDto<DailyMilkProductionDto>>> GetHerdDailyMilkProductionsAsync(ulong dairyId,
            [Query(Format = "")] HerdMilkWeightsQueryConditionsDto herdMilkWeightsQueryConditionsDto);

        [Get("/dairies/{dairyId}/cows/{dairyCowId}/ancestors")]
        Task<RestResult<AnimalAncestryIdentityDto>> GetAnimalAncestryAsync(ulong dairyId, ulong dairyCowId);
    }
}
