/*
 * Exposes the herd endpoints of a REST API as typed async calls, each building a relative URL from
 * _baseUri, the dairy id and often a cow id, then passing it to the shared rest client. Query
 * strings come either from AsQueryString extensions on query DTOs or are built by hand with
 * Uri.EscapeDataString, and the pieces are joined with "&". Most methods return the client's
 * RestResult as is. GetCowItemsAsync can answer without a request, and
 * DeleteAnimalProfilePictureAsync converts the result. The class adds no fields of its own and
 * relies on _restClient and _baseUri from the base class, so its calls do not depend on each
 * other's order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Extensions;
using Dranovex.Models.Herd;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Client.Clients
{
    public class HerdClient : BaseOverviewClient, IHerdClient
    {
        /// <summary>
        /// Passes the segment "herd" to the base constructor together with the rest client; every
        /// URL below starts from _baseUri as the base class sets it.
        /// </summary>
        public HerdClient(IRestClient restClient) : base(restClient, "herd")
        {
        }

        public async Task<RestResult<CowDto>> GetCowAsync(ulong dairyId, ulong dairyCowId)
        {
            return await _restClient.GetAsync<CowDto>($"{_baseUri}/{dairyId}/cows/{dairyCowId}");
        }

        public async Task<RestResult<CowDto>> CreateCowAsync(ulong dairyId, DairyCowCreateDto cowCreateDto)
        {
            return await _restClient.PostAsync<CowDto>($"{_baseUri}/{dairyId}/cows", cowCreateDto);
        }

        public async Task<RestResult<CowMilkingPerformanceDto>> GetCowMilkingPerformanceAsync(ulong dairyId, ulong dairyCowId)
        {
            return await _restClient.GetAsync<CowMilkingPerformanceDto>($"{_baseUri}/{dairyId}/cows/{dairyCowId}/performance/milking");
        }

        public async Task<RestResult<CollectionDto<object>>> GetCowWidgetsAsync(ulong dairyId, ulong dairyCowId, ulong outgoingIntegrationId)
        {
            return await _restClient.GetAsync<CollectionDto<object>>($"{_baseUri}/{dairyId}/cows/{dairyCowId}/widgets/{outgoingIntegrationId}");
        }

        /// <summary>
        /// Page, page size and find text all go through QueryDto.AsQueryString, so any escaping of
        /// find is left to that extension; this targets cows/find/all, while SearchDairyCowsAsync
        /// uses cows/find.
        /// </summary>
        public async Task<RestResult<QueryResultDto<DairyCowIdentityDto>>> FindCowsAsync(ulong dairyId, int page, int pageSize, string find)
        {
            var cowOverviewParams = new QueryDto
            {
                Page = page,
                PageSize = pageSize,
                Find = find,
            };
            var query = cowOverviewParams.AsQueryString();

            return await _restClient.GetAsync<QueryResultDto<DairyCowIdentityDto>>($"{_baseUri}/{dairyId}/cows/find/all?{query}");
        }

        public async Task<RestResult<QueryResultDto<DairyCowIdentityDto>>> SearchDairyCowsAsync(ulong dairyId, DairyCowIdentitySearchDto dairyCowIdentitySearch, int limit)
        {
            var query = dairyCowIdentitySearch.AsQueryString();
            // The limit is appended after the DTO's own pairs, e.g. "find=12" and limit 20 give
            // "find=12&limit=20".
            query += $"&limit={limit}";

            return await _restClient.GetAsync<QueryResultDto<DairyCowIdentityDto>>($"{_baseUri}/{dairyId}/cows/find?{query}");
        }

        public async Task<RestResult<CollectionDto<DairySireDto>>> SearchDairySiresAsync(ulong dairyId, string find, int limit)
        {
            // A null find is sent as an empty value, so "find=" is always present; e.g. find "A B"
            // and limit 10 give "find=A%20B&limit=10".
            var query = $"find={Uri.EscapeDataString(find ?? string.Empty)}&limit={limit}";

            return await _restClient.GetAsync<CollectionDto<DairySireDto>>($"{_baseUri}/{dairyId}/sires/find?{query}");
        }

        /// <summary>
        /// The find and limit pairs are always sent, while statuses, searchProperty and
        /// includeDeleted are added only when they carry a value.
        /// </summary>
        public async Task<RestResult<CollectionDto<DairyCowIdentityDto>>> SearchDonorsAsync(ulong dairyId, string find, int limit, IList<DairyCowHerdStatus> statuses, DairyCowIdentityProperty? searchProperty, bool includeDeleted)
        {
            var findPart = "find=" + Uri.EscapeDataString(find ?? string.Empty);
            var limitPart = $"limit={limit}";
            var queryParts = new List<string> { findPart, limitPart };

            // A null or empty list adds nothing, so the request then has no statuses parameter at
            // all.
            if (statuses != null && statuses.Count > 0)
            {
                queryParts.Add(statuses.ToQueryString("statuses"));
            }

            if (searchProperty.HasValue)
            {
                // The enum value is written with its default ToString, which gives the member name
                // for a defined value.
                queryParts.Add($"searchProperty={searchProperty.Value}");
            }

            // Only true is ever sent, and bool.ToString capitalises it as "includeDeleted=True";
            // false is never sent and leaves the parameter out.
            if (includeDeleted)
            {
                queryParts.Add($"includeDeleted={includeDeleted}");
            }

            // For example, find "x", limit 5 and includeDeleted true with no other filters give
            // "find=x&limit=5&includeDeleted=True".
            var joinedQuery = string.Join("&", queryParts);

            return await _restClient.GetAsync<CollectionDto<DairyCowIdentityDto>>($"{_baseUri}/{dairyId}/donors/find?{joinedQuery}");
        }

        public async Task<RestResult<CollectionDto<CowItemDto>>> GetCowItemsAsync(ulong dairyId, ulong dairyCowId, int[] cowItemIds)
        {
            // An empty id array returns an OK result holding an empty collection and sends no
            // request. A null array throws from Enumerable.Any.
            if (!cowItemIds.Any()) return new RestResult<CollectionDto<CowItemDto>>(HttpStatusCode.OK, new CollectionDto<CowItemDto>());

            // All ids go under the single parameter name idList; how they are packed into it is
            // decided by the extension.
            var cowItemsParam = cowItemIds.ToSingleParameterQueryString("idList");
            return await _restClient.GetAsync<CollectionDto<CowItemDto>>($"{_baseUri}/{dairyId}/cows/{dairyCowId}/items?{cowItemsParam}");
        }

        public async Task<RestResult<QueryResultDto<CowEventDto>>> GetCowEventsAsync(ulong dairyId, ulong dairyCowId, int? lactation, List<StandardEventCode> eventCodes, int page, int pageSize)
        {
            // The cast from int? to byte? keeps null as null. In the default unchecked context, a
            // value above 255 wraps, so 300 becomes 44.
            var queryConditions = new EventsQueryConditionsDto
            {
                Lactation = (byte?)lactation,
                EventCodes = eventCodes,
            };
            var paginationQuery = new PaginationQueryDto
            {
                Page = page,
                PageSize = pageSize,
            };
            // The conditions and pagination strings are joined with one "&", with the conditions
            // first.
            var queryString = queryConditions.AsQueryString() + "&" + paginationQuery.AsQueryString();
            var actionUrl = $"{_baseUri}/{dairyId}/cows/{dairyCowId}/events?{queryString}";

            return await _restClient.GetAsync<QueryResultDto<CowEventDto>>(actionUrl);
        }

        public async Task<RestResult<QueryResultDto<HerdEventDto>>> GetHerdEventsAsync(ulong dairyId, HerdEventsQueryConditionsDto herdEventQueryConditionsDto, PaginationQueryDto paginationQueryDto)
        {
            // filePath holds the relative request URL, built from the conditions query and then
            // the pagination query.
            string filePath = $"{_baseUri}/{dairyId}/herdEvents?{herdEventQueryConditionsDto.AsQueryString()}&{paginationQueryDto.AsQueryString()}";

            return await _restClient.GetAsync<QueryResultDto<HerdEventDto>>(filePath);
        }

        public async Task<RestResult<QueryResultDto<CowTestDayDto>>> GetCowTestDaysAsync(ulong dairyId, ulong dairyCowId, int? lactation, int page, int pageSize)
        {
            var pagination = new QueryDto
            {
                Page = page,
                PageSize = pageSize,
            };
            var queryPagination = pagination.AsQueryString();
            // A null lactation interpolates as an empty string, giving "lactation=&page=...".
            // Lactation 2 gives "lactation=2&" followed by the pagination pairs.
            var queryParams = $"lactation={lactation}&{queryPagination}";

            return await _restClient.GetAsync<QueryResultDto<CowTestDayDto>>($"{_baseUri}/{dairyId}/cows/{dairyCowId}/testdays?{queryParams}");
        }

        public async Task<RestResult<CollectionDto<CowPrevLactDto>>> GetCowPrevLactsAsync(ulong dairyId, ulong dairyCowId)
        {
            return await _restClient.GetAsync<CollectionDto<CowPrevLactDto>>($"{_baseUri}/{dairyId}/cows/{dairyCowId}/prevlacts");
        }

        public async Task<RestResult<DailyMilkProductionDto>> GetCowDailyMilkAsync(ulong dairyId, ulong dairyCowId)
        {
            return await _restClient.GetAsync<DailyMilkProductionDto>($"{_baseUri}/{dairyId}/cows/{dairyCowId}/dailymilk");
        }

        public async Task<RestResult<QueryResultDto<CowMilkWeightDto>>> GetCowMilkWeightsAsync(ulong dairyId, ulong dairyCowId, HerdQueryConditionsDto queryParameters)
        {
            return await _restClient.GetAsync<QueryResultDto<CowMilkWeightDto>>($"{_baseUri}/{dairyId}/cows/{dairyCowId}/milkweights?{queryParameters.AsQueryString()}");
        }

        public async Task<RestResult<QueryResultDto<CowLookupDto>>> GetCowsLookupAsync(ulong dairyId, int[] ids, QueryDto queryDto, HerdQueryConditionsDto queryConditionsDto, int? penNumber, bool onlyAlive = true)
        {
            // Each id gets its own repeated pair, so [1,2,3] gives "ids=1&ids=2&ids=3". An empty
            // array still gives "ids=", which is not blank and so survives the filter below.
            var idsParam = "ids="+ string.Join("&ids=", ids);
            var queryDtoParam = queryDto.AsQueryString();
            var queryConditionsParam = queryConditionsDto.AsQueryString();
            // We are passing penNumber in the query instead of in queryConditionParameter due to string.Empty handling
            var penNumberParam = penNumber != null ? $"penNumber={penNumber}" : string.Empty;
            var onlyLivingParam =$"alive={onlyAlive}";
            // Blank pieces, such as a null penNumber or an empty AsQueryString result, are dropped
            // before joining, so no doubled "&" appears. The alive pair is always present as
            // "alive=True" or "alive=False".
            var queryString = string.Join("&",
                    new[] { queryDtoParam, queryConditionsParam, idsParam, penNumberParam, onlyLivingParam }
                        .Where(p => !string.IsNullOrWhiteSpace(p))
                );

            return await _restClient.GetAsync<QueryResultDto<CowLookupDto>>($"{_baseUri}/{dairyId}/cows/lookup?{queryString}");
        }

        public async Task<RestResult<CollectionDto<CowPenTransferDto>>> GetCowPenChangesAsync(ulong dairyId, ulong dairyCowId, HerdQueryConditionsDto queryParameters)
        {
            return await _restClient.GetAsync<CollectionDto<CowPenTransferDto>>($"{_baseUri}/{dairyId}/cows/{dairyCowId}/penChanges?{queryParameters.AsQueryString()}");
        }

        [Obsolete("Use non nullable zoneId API to get the DashboardOverviewDto instead")]
        public async Task<RestResult<object>> GetHerdOverviewAsync(ulong dairyId, ulong? zoneId)
        {
            // With a null zoneId the URL ends in "overview?" with nothing after it, and the body
            // is read as a plain object rather than a typed DTO.
            var queryParams = zoneId != null ? $"zoneId={zoneId}" : string.Empty;

            return await _restClient.GetAsync<object>($"{_baseUri}/{dairyId}/overview?{queryParams}");
        }

        /// <summary>
        /// This overload takes no zone, sends no query string and reads the response as
        /// DashboardOverviewDto.
        /// </summary>
        public async Task<RestResult<DashboardOverviewDto>> GetHerdOverviewAsync(ulong dairyId)
        {
            var request = $"{_baseUri}/{dairyId}/overview";

            return await _restClient.GetAsync<DashboardOverviewDto>(request);
        }

        public async Task<RestResult<DairyCowPatchDto>> PatchDairyCowAsync(ulong dairyId, ulong dairyCowId, DairyCowPatchDto dairyCowPatchDto)
        {
            // The patch DTO is sent as the body, and the response is read back into the same DTO
            // type.
            return await _restClient.PatchAsync<DairyCowPatchDto>(
                $"{_baseUri}/{dairyId}/cows/{dairyCowId}",
                dairyCowPatchDto);
        }

        public async Task<RestResult<bool>> DeleteDairyCowAsync(ulong dairyId, ulong dairyCowId)
        {
            return await _restClient.DeleteAsync<bool>(
                $"{_baseUri}/{dairyId}/cows/{dairyCowId}");
        }

        public async Task<RestResult<bool>> UndeleteDairyCowAsync(ulong dairyId, ulong dairyCowId)
        {
            // Undeleting is a POST with no body to the cow's undelete sub-path, reading a boolean
            // from the response.
            return await _restClient.PostAsync<bool>(
                $"{_baseUri}/{dairyId}/cows/{dairyCowId}/undelete");
        }

        public async Task<RestResult<QueryResultDto<DairyEmbryoDto>>> GetEmbryos(ulong dairyId, EmbryoQueryConditionsDto queryConditionsDto, SortingDto<DairyEmbryoSort> sortingDto)
        {
            var queryConditionsQueryString = queryConditionsDto.AsQueryString();
            var sortingQueryString = sortingDto.AsQueryString();

            // The conditions query comes first, then the sorting query, joined with "&".
            return await _restClient.GetAsync<QueryResultDto<DairyEmbryoDto>>($"{_baseUri}/{dairyId}/embryos?{queryConditionsQueryString}&{sortingQueryString}");
        }

        public async Task<RestResult<UploadDto>> UpdateAnimalProfilePictureAsync(ulong dairyId, ulong dairyCowId, UploadFile file)
        {
            // The file is posted as an upload under the field name given by
            // nameof(UploadDto.Image), which is "Image".
            return await _restClient.PostFileAsync<UploadDto>($"{_baseUri}/{dairyId}/cows/{dairyCowId}/picture", file, nameof(UploadDto.Image));
        }

        public async Task<RestResult<bool>> DeleteAnimalProfilePictureAsync(ulong dairyId, ulong dairyCowId)
        {
            // Unlike DeleteDairyCowAsync, which returns the client result as is, this result is
            // passed through ToBooleanRestResult before being returned.
            var result = await _restClient.DeleteAsync<bool>($"{_baseUri}/{dairyId}/cows/{dairyCowId}/picture");

            return result.ToBooleanRestResult();
        }
        
        public async Task<RestResult<IList<CowMilkWeightBaseDto>>> AddMilkingsAsync(ulong dairyId, ulong dairyCowId, IList<CowMilkWeightBaseDto> cowMilkWeightsDto)
        {
            // POST and GET both use the same milkings path, told apart only by method. The POST
            // reads back a list of the same base DTO type.
            return await _restClient.PostAsync<IList<CowMilkWeightBaseDto>>($"{_baseUri}/{dairyId}/cows/{dairyCowId}/milkings", cowMilkWeightsDto);
        }
        
        public async Task<RestResult<QueryResultDto<CowDailyMilkingHistoryDto>>> GetHistoricalMilkingsAsync(ulong dairyId, ulong dairyCowId, PaginationQueryDto paginationQueryDto)
        {
            return await _restClient.GetAsync<QueryResultDto<CowDailyMilkingHistoryDto>>($"{_baseUri}/{dairyId}/cows/{dairyCowId}/milkings?{paginationQueryDto.AsQueryString()}");
        }

        public async Task<RestResult<CowNumberDto>> GetNextCowNumberAsync(ulong dairyId)
        {
            return await _restClient.GetAsync<CowNumberDto>($"{_baseUri}/{dairyId}/cows/nextCowNumber");
        }

        public async Task<RestResult<QueryResultDto<MinimalDairyCowIdentityDto>>> GetDairyAnimalIdentitiesAsync(ulong dairyId, DairyCowsQueryConditionsDto queryConditionsDto, PaginationQueryDto paginationQueryDto, ItemOrderingDto itemOrderingDto)
        {
            // Three query strings are joined with "&" in a fixed order: conditions, then
            // pagination, then ordering.
            var uri = $"{_baseUri}/{dairyId}/animals/identity?{queryConditionsDto.AsQueryString()}&{paginationQueryDto.AsQueryString()}&{itemOrderingDto.AsQueryString()}";

            return await _restClient.GetAsync<QueryResultDto<MinimalDairyCowIdentityDto>>(uri);
        }

        public async Task<RestResult<CollectionDto<AddAnimalCheckResultsDto>>> CheckCowsAsync(ulong dairyId, List<CowChangeDataDto> cowChanges)
        {
            // Posts the proposed cow changes to cows/sanity and returns the server's check results
            // as a collection.
            return await _restClient.PostAsync<CollectionDto<AddAnimalCheckResultsDto>>($"{_baseUri}/{dairyId}/cows/sanity", cowChanges);
        }
        
        public async Task<RestResult<DairyCowInsertDataDto>> CreateDairyCowsAsync(ulong dairyId, List<DairyCowCreateForBulkInsertionDto> dairyCows)
        {
            // The whole list is sent in one POST to cows/bulk, which returns a single
            // DairyCowInsertDataDto rather than one result per cow.
            return await _restClient.PostAsync<DairyCowInsertDataDto>($"{_baseUri}/{dairyId}/cows/bulk", dairyCows);
        }

        public async Task<RestResult<CollectionDto<DailyMilkProductionDto>>> GetHerdDailyMilkProductionsAsync(ulong dairyId, HerdMilkWeightsQueryConditionsDto herdMilkWeightsQueryConditionsDto)
        {
            // Herd-level recent milk weights take no cow id; the filtering is carried entirely by
            // the conditions DTO's query string.
            var uri = $"{_baseUri}/{dairyId}/milkweights/recent?{herdMilkWeightsQueryConditionsDto.AsQueryString()}";

            return await _restClient.GetAsync<CollectionDto<DailyMilkProductionDto>>(uri);
        }

        public async Task<RestResult<AnimalAncestryIdentityDto>> GetAnimalAncestryAsync(ulong dairyId, ulong dairyCowId)
        {
            // Ancestry is read from the animals path rather than the cows path, even though the id
            // passed is dairyCowId.
            var uri = $"{_baseUri}/{dairyId}/animals/{dairyCowId}/ancestry";
            
            return await _restClient.GetAsync<AnimalAncestryIdentityDto>(uri);
        }
    }
}
