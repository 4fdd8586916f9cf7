/*
 * Client for zone integrations: their records under a dairy's zone, tokens, heartbeats, logs and
 * activity summaries. It also covers calls made from the integration side under
 * integrations/zones: report content, file uploads, queued table changes from three sources,
 * worklists, the feed change queue and integration version downloads. Every call goes through the
 * one injected rest client. The three queueing methods share a private helper that sets a header
 * for a single post only. The latest-version call builds its result from HEAD response headers
 * instead of a body.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Auth;
using Dranovex.Api.Shared.Models.Feed;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Integrations;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Parlor;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Api.Client.RestClient;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients
{
    public class ZoneIntegrationsClient: IZoneIntegrationsClient
    {
        private const string BaseUri = "dairies";
        private readonly IRestClient _restClient;

        public ZoneIntegrationsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<CollectionDto<ZoneIntegrationDto>>> GetZoneIntegrationsAsync(ulong dairyId, ulong zoneId)
        {
            // includeDeleted=true is always sent, so deleted integrations come back too, and
            // callers that want only live ones must filter.
            return await _restClient.GetAsync<CollectionDto<ZoneIntegrationDto>>($"{BaseUri}/{dairyId}/zones/{zoneId}/integrations?includeDeleted=true");
        }

        public async Task<RestResult<ZoneIntegrationDto>> GetZoneIntegrationAsync(ulong dairyId, ulong zoneId, ulong zoneIntegrationId)
        {
            return await _restClient.GetAsync<ZoneIntegrationDto>($"{BaseUri}/{dairyId}/zones/{zoneId}/integrations/{zoneIntegrationId}");
        }

        public async Task<RestResult<ZoneIntegrationDto>> CreateZoneIntegrationAsync(ulong dairyId, ulong zoneId, ZoneIntegrationCreateDto zoneIntegrationDto)
        {
            return await _restClient.PostAsync<ZoneIntegrationDto>($"{BaseUri}/{dairyId}/zones/{zoneId}/integrations", zoneIntegrationDto);
        }

        /// <summary>
        /// Both route ids come from the dto (ZoneId and Id). Unlike delete, the response is read
        /// directly as a boolean instead of being converted from a string.
        /// </summary>
        public async Task<RestResult<bool>> UpdateZoneIntegrationAsync(ulong dairyId, ZoneIntegrationDto zoneIntegrationDto)
        {
            return await _restClient.PutAsync<bool>($"{BaseUri}/{dairyId}/zones/{zoneIntegrationDto.ZoneId}/integrations/{zoneIntegrationDto.Id}", zoneIntegrationDto);
        }

        public async Task<RestResult<bool>> DeleteZoneIntegrationAsync(ulong dairyId, ulong zoneId, ulong zoneIntegrationId)
        {
            return (await _restClient.DeleteAsync<string>($"{BaseUri}/{dairyId}/zones/{zoneId}/integrations/{zoneIntegrationId}")).ToBooleanRestResult();
        }
        
        public async Task<RestResult<bool>> UndeleteZoneIntegrationAsync(ulong dairyId, ulong zoneId, ulong zoneIntegrationId)
        {
            // Posts with no body, then turns the string response into a boolean the same way
            // delete does.
            return (await _restClient.PostAsync<string>($"{BaseUri}/{dairyId}/zones/{zoneId}/integrations/{zoneIntegrationId}/undelete", null)).ToBooleanRestResult();
        }
        
        public async Task<RestResult<TokenDto>> GenerateTokenAsync(ulong dairyId, ulong zoneId, ulong zoneIntegrationId)
        {
            var uri = $"{BaseUri}/{dairyId}/zones/{zoneId}/integrations/{zoneIntegrationId}/token/new";

            // Posts with no body; whatever the server returns is deserialized as the token.
            return await _restClient.PostAsync<TokenDto>(uri, null);
        }

        public async Task<RestResult<CollectionDto<ZoneHeartbeatSummaryDto>>> GetHeartbeatsByDairyAsync(ulong dairyId)
        {
            return await _restClient.GetAsync<CollectionDto<ZoneHeartbeatSummaryDto>>($"{BaseUri}/{dairyId}/heartbeats");
        }

        /// <summary>
        /// Uses the same route that SaveHeartbeatAsync posts to, and no argument picks the zone or
        /// integration.
        /// </summary>
        public async Task<RestResult<ZoneHeartbeatSummaryDto>> GetHeartbeatByZoneIntegrationAsync()
        {
            return await _restClient.GetAsync<ZoneHeartbeatSummaryDto>("integrations/zones/heartbeats");
        }
        
        public async Task<RestResult<ZoneHeartbeatDto>> SaveHeartbeatAsync(ZoneHeartbeatUpsertDto zoneHeartbeatDto)
        {
            return await _restClient.PostAsync<ZoneHeartbeatDto>("integrations/zones/heartbeats", zoneHeartbeatDto);
        }

        public async Task<RestResult<QueryResultDto<ZoneIntegrationLogDto>>> GetZoneIntegrationLogsAsync(ulong dairyId,
            ulong zoneId,
            ulong zoneIntegrationId,
            int page,
            int pageSize)
        {
            // Only page and page size are set, and the other query fields keep their defaults.
            var queryDto = new QueryDto { Page = page, PageSize = pageSize };
            var queryString = queryDto.AsQueryString();
            return await _restClient.GetAsync<QueryResultDto<ZoneIntegrationLogDto>>($"{BaseUri}/{dairyId}/zones/{zoneId}/integrations/{zoneIntegrationId}/logs?{queryString}");
        }
        
        public async Task<RestResult<CollectionDto<ZoneIntegrationQueueHistorySummaryDto>>> GetZoneIntegrationQueueHistorySummariesByIdAsync(ulong dairyId,
            ulong zoneId, ulong zoneIntegrationId, int daysBack, SummaryResolution resolution)
        {
            // The enum is formatted by member name in the query, and daysBack is formatted as its
            // number.
            return await _restClient.GetAsync<CollectionDto<ZoneIntegrationQueueHistorySummaryDto>>($"{BaseUri}/{dairyId}/zones/{zoneId}/integrations/{zoneIntegrationId}/activity?daysBack={daysBack}&resolution={resolution}");
        }

        public async Task<RestResult<string>> StoreReportContentAsync(ulong reportDefinitionId, StringContent content)
        {
            // The prepared StringContent is passed as the body, so its media type and encoding are
            // set by the caller.
            return await _restClient.PostAsync<string>($"integrations/zones/reports/{reportDefinitionId}", content);
        }
        
        public async Task<RestResult<bool>> UploadDairyFileAsync(UploadFile file, DateTimeOffset? fileDate = null, string title = null)
        {
            // Extra form fields are added only when set: Title when non-empty, and FileDate when
            // given. FileDate uses the invariant culture, so its text does not depend on the
            // machine's locale.
            var additional = new List<KeyValuePair<string, string>>();
            if (!string.IsNullOrEmpty(title))
                additional.Add(new KeyValuePair<string, string>(key: "Title", value: title));
            if (fileDate.HasValue)
                additional.Add(new KeyValuePair<string, string>(key: "FileDate", value: fileDate.Value.ToString(CultureInfo.InvariantCulture)));
            
            // The file goes under the form field "File", next to any extra fields built above.
            return await _restClient.PostFileAsync<bool>("integrations/zones/files", file, "File", additional.ToArray());
        }

        public async Task<RestResult<string>> QueueUpdatesFromDairyCompAsync(List<TableChangeDto> changes, DispatchType dispatchType)
        {
            // The three public queueing methods differ only in their route and all share the
            // helper below.
            return await QueueUpdatesAsync("integrations/zones/dairycomp", changes, dispatchType);
        }

        public async Task<RestResult<string>> QueueUpdatesFromFeedWatchAsync(List<TableChangeDto> changes, DispatchType dispatchType)
        {
            return await QueueUpdatesAsync("integrations/zones/feedwatch", changes, dispatchType);
        }
        
        public async Task<RestResult<string>> QueueUpdatesFromParlorCompAsync(List<TableChangeDto> changes, DispatchType dispatchType)
        {
            return await QueueUpdatesAsync("integrations/zones/parlorcomp", changes, dispatchType);
        }

        private async Task<RestResult<string>> QueueUpdatesAsync(string route, List<TableChangeDto> changes, DispatchType dispatchType)
        {
            // The header is set on the shared rest client and removed again once the request has
            // been built, which happens before the post first awaits, so no other request carries
            // it. The enum goes as its number, e.g. a member with value 2 sends "2".
            _restClient.AddOrUpdateHeader("DispatchType", ((int) dispatchType).ToString());
            var posting = _restClient.PostAsync<string>(route, changes);
            _restClient.RemoveHeader("DispatchType");
            return await posting;
        }

        public async Task<RestResult<HerdWorklistDto>> StoreDC305WorklistAsync(DC305WorklistDto dc305WorklistDto)
        {
            return await _restClient.PostAsync<HerdWorklistDto>("integrations/zones/dairycomp/worklists", dc305WorklistDto);
        }

        public async Task<RestResult<Stream>> DownloadIntegrationVersionAsync(string integrationVersion)
        {
            return await _restClient.GetAsync<Stream>($"integrations/versions/{integrationVersion}");
        }

        public async Task<RestResult<LatestIntegrationVersionDto>> GetLatestIntegrationMetadataAsync()
        {
            // HEAD returns only headers, and the metadata is read from them.
            var httpHeadResult = await _restClient.HeadAsync<string>("integrations/versions");
            // On failure, the status, error value and headers are copied into a result of the new
            // type, with no metadata.
            if (!httpHeadResult.IsSuccessResult)
                return new RestResult<LatestIntegrationVersionDto>(
                    httpHeadResult.HttpStatusCode,
                    httpHeadResult.ErrorValue,
                    httpHeadResult.Headers);

            var integrationVersionDto = new LatestIntegrationVersionDto();
            // Each header is reduced to its first value. Headers that match no case below are
            // ignored, and for a repeated key the later value wins.
            foreach (var (key, value) in httpHeadResult.Headers.Select(h =>
                (h.Key, h.Value.FirstOrDefault())))
            {
                switch (key)
                {
                    // The pattern matches any non-null key, and the guard compares names ignoring
                    // case.
                    case {} when key.Equals("Integration-Version", System.StringComparison.InvariantCultureIgnoreCase):
                        integrationVersionDto.Version = value;
                        break;
                    case {} when key.Equals("ETag", System.StringComparison.InvariantCultureIgnoreCase):
                        integrationVersionDto.ETag = value;
                        break;
                    case {} when key.Equals("Content-Length", System.StringComparison.InvariantCultureIgnoreCase):
                        // A missing value gives 0. long.Parse uses the current culture and throws
                        // on non-numeric text.
                        integrationVersionDto.SizeInBytes = value != null ? long.Parse(value) : 0L;
                        break;
                    case {} when key.Equals("Last-Modified", System.StringComparison.InvariantCultureIgnoreCase):
                        // A missing value gives DateTimeOffset.MinValue; an unparsable one throws,
                        // and parsing uses the invariant culture.
                        integrationVersionDto.LastModified = value != null ? System.DateTimeOffset.Parse(value, CultureInfo.InvariantCulture) : System.DateTimeOffset.MinValue;
                        break;
                }
            }

            // Success keeps the HEAD status code. Any field whose header was absent keeps its
            // default.
            return new RestResult<LatestIntegrationVersionDto>(
                httpHeadResult.HttpStatusCode,
                integrationVersionDto);
        }

        public async Task<RestResult<CollectionDto<FeedChangeDto>>> GetQueuedFeedChangesAsync()
        {
            return await _restClient.GetAsync<CollectionDto<FeedChangeDto>>("integrations/zones/feedwatch/changes");
        }

        public async Task<RestResult<bool>> AcknowledgeFeedChangeQueueChangesAsync(ulong[] changeIds)
        {
            // The ids of the changes are sent as the request body, and the response is read as a
            // boolean.
            return await _restClient.PutAsync<bool>("integrations/zones/feedwatch/changes", changeIds);
        }
        
        public async Task<RestResult<CollectionDto<AnimalTaskDto>>> SaveDrugUsagesAsync(CollectionDto<DrugUsageDto> drugUsagesDto)
        {
            // Unlike most routes in this class, this one starts with "/api/", as does the pen
            // milking route below.
            return await _restClient.PostAsync<CollectionDto<AnimalTaskDto>>("/api/integrations/dairycomp/treatments", drugUsagesDto);
        }
        
        public async Task<RestResult<CollectionDto<PenMilkingDto>>> IngestPenMilkingsAsync(CollectionDto<DC305PenMilkingDto> penMilkings)
        {
            return await _restClient.PostAsync<CollectionDto<PenMilkingDto>>("/api/integrations/zones/dairycomp/penMilkings", penMilkings);
        }
        
        public async Task<RestResult<CollectionDto<ZoneIntegrationDto>>> GetByZoneIntegrationTypeForDairyAsync(ulong dairyId, ZoneIntegrationType zoneIntegrationType)
            => await _restClient.GetAsync<CollectionDto<ZoneIntegrationDto>>($"{BaseUri}/{dairyId}/integrations/{zoneIntegrationType}");

        public async Task<RestResult<DatedCollectionDto<DairyCowIdentityDto>>> GetDairyCowIdentitiesAsync(
            DairyCowsQueryConditionsDto queryDto, bool includeDeleted = false)
        {
            // The flag is formatted as "True" or "False" and appended after the conditions' own
            // query string.
            return await _restClient.GetAsync<DatedCollectionDto<DairyCowIdentityDto>>(
                $"integrations/zones/dairyCowIdentities?{queryDto.AsQueryString()}&includeDeleted={includeDeleted}");
        }
    }
}
