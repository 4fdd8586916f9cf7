using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Auth;
using Dranovex.Api.Shared.Models.Feed;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Integrations;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Parlor;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    /// <summary>
    /// Client contract for zone integrations and the data they send or fetch. Every call returns a
    /// RestResult wrapping its payload. Ids are ulong, so a negative id cannot be passed.
    /// </summary>
    public interface IZoneIntegrationsClient
    {
        /// <summary>
        /// An asynchronous action to retrieve all Zone Integrations for a zone
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="zoneId"></param>
        /// <returns></returns>
        Task<RestResult<CollectionDto<ZoneIntegrationDto>>> GetZoneIntegrationsAsync(ulong dairyId, ulong zoneId);

        /// <summary>
        /// An asynchronous action to get a zone integraiton
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="zoneId"></param>
        /// <param name="zoneIntegrationId"></param>
        /// <returns></returns>
        Task<RestResult<ZoneIntegrationDto>> GetZoneIntegrationAsync(ulong dairyId, ulong zoneId,
            ulong zoneIntegrationId);

        /// <summary>
        /// Takes the dairy and zone ids separately from the create DTO. It returns the created
        /// integration rather than a bool, so the caller gets the record the service produced.
        /// </summary>
        Task<RestResult<ZoneIntegrationDto>> CreateZoneIntegrationAsync(ulong dairyId, ulong zoneId,
            ZoneIntegrationCreateDto zoneIntegrationDto);

        /// <summary>
        /// Unlike get and delete, no zone id or integration id is passed. The service has only the
        /// DTO's contents to tell which integration to update.
        /// </summary>
        Task<RestResult<bool>> UpdateZoneIntegrationAsync(ulong dairyId, ZoneIntegrationDto zoneIntegrationDto);

        /// <summary>
        /// Undelete below clears a deleted flag on the same record, so this delete marks the
        /// integration rather than removing it for good.
        /// </summary>
        Task<RestResult<bool>> DeleteZoneIntegrationAsync(ulong dairyId, ulong zoneId, ulong zoneIntegrationId);

        /// <summary>
        /// Removes the deleted flag from a Zone Integration record
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="zoneId"></param>
        /// <param name="zoneIntegrationId"></param>
        /// <returns></returns>
        Task<RestResult<bool>> UndeleteZoneIntegrationAsync(ulong dairyId, ulong zoneId, ulong zoneIntegrationId);

        /// <summary>
        /// Authenticates a Zone Integration
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="zoneId"></param>
        /// <param name="zoneIntegrationId"></param>
        /// <returns></returns>
        Task<RestResult<TokenDto>> GenerateTokenAsync(ulong dairyId, ulong zoneId, ulong zoneIntegrationId);

        /// <summary>
        ///  Retrieves all Zone Heartbeat summary views
        /// </summary>
        /// <param name="dairyId"></param>
        /// <returns></returns>
        Task<RestResult<CollectionDto<ZoneHeartbeatSummaryDto>>> GetHeartbeatsByDairyAsync(ulong dairyId);

        /// <summary>
        /// Retrieves the heartbeat summary view for a zone integration
        /// </summary>
        /// <returns></returns>
        Task<RestResult<ZoneHeartbeatSummaryDto>> GetHeartbeatByZoneIntegrationAsync();

        /// <summary>
        /// Updates or inserts a zone integration heartbeat
        /// </summary>
        /// <param name="zoneHeartbeatDto"></param>
        /// <returns></returns>
        Task<RestResult<ZoneHeartbeatDto>> SaveHeartbeatAsync(ZoneHeartbeatUpsertDto zoneHeartbeatDto);

        /// <summary>
        /// Performs a paginated query for ZoneIntegrationLogEntities
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="zoneId"></param>
        /// <param name="zoneIntegrationId"></param>
        /// <param name="page"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        Task<RestResult<QueryResultDto<ZoneIntegrationLogDto>>> GetZoneIntegrationLogsAsync(ulong dairyId,
            ulong zoneId,
            ulong zoneIntegrationId, int page, int pageSize);

        /// <summary>
        /// Retrieves all zone integration history summaries for a queue
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="zoneId"></param>
        /// <param name="zoneIntegrationId"></param>
        /// <param name="daysBack"></param>
        /// <param name="resolution"></param>
        /// <returns></returns>
        Task<RestResult<CollectionDto<ZoneIntegrationQueueHistorySummaryDto>>> GetZoneIntegrationQueueHistorySummariesByIdAsync(ulong dairyId,
            ulong zoneId,
            ulong zoneIntegrationId, int daysBack, SummaryResolution resolution);

        /// <summary>
        /// Stores the text content of a report
        /// </summary>
        /// <param name="reportDefinitionId"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        Task<RestResult<string>> StoreReportContentAsync(ulong reportDefinitionId, StringContent content);

        /// <summary>
        /// Uploads a daily farm file, such as a genetic evaluation
        /// </summary>
        /// <param name="file"></param>
        /// <param name="fileDate"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        Task<RestResult<bool>> UploadDairyFileAsync(UploadFile file, DateTimeOffset? fileDate = null,
            string title = null);

        /// <summary>
        /// Uploads updates for the specified integration
        /// </summary>
        /// <param name="changes"></param>
        /// <param name="dispatchType"></param>
        /// <returns></returns>
        Task<RestResult<string>> QueueUpdatesFromDairyCompAsync(List<TableChangeDto> changes,
            DispatchType dispatchType);

        /// <summary>
        /// Uploads updates for the specified integration
        /// </summary>
        /// <param name="changes"></param>
        /// <param name="dispatchType"></param>
        /// <returns></returns>
        Task<RestResult<string>> QueueUpdatesFromFeedWatchAsync(List<TableChangeDto> changes,
            DispatchType dispatchType);

        /// <summary>
        /// Uploads updates for the specified integration
        /// </summary>
        /// <param name="changes"></param>
        /// <param name="dispatchType"></param>
        /// <returns></returns>
        Task<RestResult<string>> QueueUpdatesFromParlorCompAsync(List<TableChangeDto> changes,
            DispatchType dispatchType);

        /// <summary>
        /// Notifies the zone that a worklist is available to be downloaded
        /// </summary>
        /// <param name="dc305WorklistDto"></param>
        /// <returns></returns>
        Task<RestResult<HerdWorklistDto>> StoreDC305WorklistAsync(DC305WorklistDto dc305WorklistDto);

        /// <summary>
        /// Downloads the executable specified by the version number
        /// </summary>
        /// <param name="integrationVersion"></param>
        /// <returns></returns>
        Task<RestResult<Stream>> DownloadIntegrationVersionAsync(string integrationVersion);

        /// <summary>
        /// Retrieves the latest integration metadata for the calling account
        /// </summary>
        /// <returns></returns>
        Task<RestResult<LatestIntegrationVersionDto>> GetLatestIntegrationMetadataAsync();

        /// <summary>
        /// Retrieves queued feed changes
        /// </summary>
        /// <returns></returns>
        Task<RestResult<CollectionDto<FeedChangeDto>>> GetQueuedFeedChangesAsync();

        /// <summary>
        /// Acknowledges changes received
        /// </summary>
        /// <returns></returns>
        Task<RestResult<bool>> AcknowledgeFeedChangeQueueChangesAsync(ulong[] changeIds);

        /// <summary>
        /// Stores snapshots of the supplied drug usages
        /// </summary>
        /// <param name="drugUsagesDto"></param>
        /// <returns></returns>
        Task<RestResult<CollectionDto<AnimalTaskDto>>> SaveDrugUsagesAsync(
            CollectionDto<DrugUsageDto> drugUsagesDto);

        /// <summary>
        /// Stores snapshots of the supplied MUs
        /// </summary>
        /// <param name="penMilkings"></param>
        /// <returns></returns>
        Task<RestResult<CollectionDto<PenMilkingDto>>> IngestPenMilkingsAsync(CollectionDto<DC305PenMilkingDto> penMilkings);
        /// <summary>
        /// This is scoped to the whole dairy and filtered by integration type, not limited to one
        /// zone.
        /// </summary>
        Task<RestResult<CollectionDto<ZoneIntegrationDto>>> GetByZoneIntegrationTypeForDairyAsync(ulong dairyId, ZoneIntegrationType zoneIntegrationType);
        /// <summary>
        /// Deleted identities are left out unless includeDeleted is true. The result is a dated
        /// collection rather than a plain CollectionDto.
        /// </summary>
        Task<RestResult<DatedCollectionDto<DairyCowIdentityDto>>> GetDairyCowIdentitiesAsync(DairyCowsQueryConditionsDto queryDto, bool includeDeleted = false);
    }
}
