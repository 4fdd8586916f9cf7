/*
 * Declares the administrative operations of the API client as asynchronous methods, each returning
 * a task whose result wraps either the payload or failure details. The methods cover users,
 * companies, dairies, zone integrations, system messages, widget templates, integration versions
 * and user features. All but one use RestResult<T>. GetAllDairyZonesAsync returns Result<T,
 * HttpStatusCode> instead, so its callers inspect a status code. Paged lookups take query DTOs or
 * explicit page and pageSize values and return QueryResultDto, while fixed lists return
 * CollectionDto.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Auth;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using System.IO;
using System.Collections.Generic;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Api.Shared.Models.Reporting.Files;
using Dranovex.Models.Ops;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Client.Clients.Admin
{
    public interface IAdminClient
    {
        /// <summary>
        /// The error side here is an HttpStatusCode rather than a RestResult, and page and pageSize
        /// select which slice of the dairy's zones comes back in the QueryResultDto.
        /// </summary>
        Task<Result<QueryResultDto<AdminZoneDto>, HttpStatusCode>> GetAllDairyZonesAsync(ulong dairyId, int page, int pageSize);

        Task<RestResult<QueryResultDto<DairyAccessRequestDto>>> GetUserDairyAccessRequestsAsync(ulong userId, AccessRequestQueryDto filter);

        Task<RestResult<AdminUserProfileDto>> GetUserProfileAsync(ulong userId);

        Task<RestResult<bool>> UpdateUserProfileAsync(ulong userId, UserProfileUpdateDto userProfileDto);

        /// <summary>
        /// Returns a LoginTokenDto for the given user, so the caller receives a token for acting as
        /// that user rather than a success flag.
        /// </summary>
        Task<RestResult<LoginTokenDto>> ImpersonateAsync(ulong userId);

        Task<RestResult<DairyDto>> InitializeDairyAsync(DairyInitializeDto dairyInitializeDto);

        /// <summary>
        /// Counterpart of DeleteCompanyAsync. Both report success through a bool payload instead of
        /// returning the company.
        /// </summary>
        Task<RestResult<bool>> UndeleteCompanyAsync(ulong companyId);

        /// <summary>
        /// includeDeleted is passed alongside the query so the search can also reach users removed
        /// through DeleteUserAsync.
        /// </summary>
        Task<RestResult<QueryResultDto<AdminUserProfileDto>>> FindUsersAsync(QueryDto queryDto, bool includeDeleted);

        Task<RestResult<QueryResultDto<AdminDairySummaryDto>>> FindDairiesAsync(DairyQueryDto dairyQueryDto);

        Task<RestResult<CompanyDto>> InitializeCompanyAsync(CompanyCreateDto company);

        Task<RestResult<bool>> DeleteCompanyAsync(ulong companyId);

        Task<RestResult<QueryResultDto<AdminCompanySummaryDto>>> FindCompaniesAsync(QueryDto queryDto);

        Task<RestResult<CollectionDto<SuspendedZoneIntegrationDto>>> GetSuspendedZoneIntegrationsAsync();

        Task<RestResult<AddressDto>> GetUserAddressAsync(ulong userId, AddressType addressType);

        Task<RestResult<bool>> UpdateUserAddressAsync(ulong userId, AddressType addressType, AddressDto addressDto);

        Task<RestResult<CollectionDto<ZoneIntegrationQueueHistorySummaryDto>>> GetZoneIntegrationQueueHistorySummariesAsync(int daysBack, SummaryResolution resolution);

        Task<RestResult<CollectionDto<UnhealthyZoneIntegrationDto>>> GetUnhealthyZoneIntegrationsAsync();

        Task<RestResult<bool>> SetUserPasswordAsync(ulong userId, string password);

        /// <summary>
        /// Create returns the stored SystemMessageDto. UpdateSystemMessageAsync takes the same
        /// upsert DTO plus an id and returns only a bool.
        /// </summary>
        Task<RestResult<SystemMessageDto>> CreateSystemMessageAsync(SystemMessageUpsertDto systemMessage);

        Task<RestResult<bool>> UpdateSystemMessageAsync(ulong systemMessageId, SystemMessageUpsertDto systemMessage);

        Task<RestResult<SystemMessageDto>> GetSystemMessageAsync(ulong systemMessageId);

        Task<RestResult<CollectionDto<SystemMessageDto>>> GetSystemMessagesAsync();

        Task<RestResult<bool>> DeleteSystemMessageAsync(ulong systemMessageId);

        /// <summary>
        /// domainTypes is an array, so one paged call can request several domain types for the
        /// entity named by entityType and entityId.
        /// </summary>
        Task<RestResult<QueryResultDto<AdminWidgetDefinitionDto>>> GetWidgetDefinitionsAsync(EntityType entityType, ulong entityId, DomainType[] domainTypes, int page, int pageSize);

        Task<RestResult<CollectionDto<DairyActivityDto>>> GetDairyActivitiesAsync(ulong dairyId, DateTimeOffset date);

        Task<RestResult<CollectionDto<ZoneIntegrationStatisticsDto>>> GetZoneIntegrationStatisticsAsync();

        /// <summary>
        /// includeDisabled defaults to false, so callers that omit it pass false.
        /// </summary>
        Task<RestResult<QueryResultDto<ZoneIntegrationDto>>> GetZoneIntegrationsByTypeAsync(ZoneIntegrationType integrationType, QueryDto queryDto, bool includeDisabled = false);

        Task<RestResult<QueryResultDto<AdminLoginSessionDto>>> GetLoginSessionsAsync(QueryDto queryDto);

        Task<RestResult<CollectionDto<QueuedZoneIntegrationDto>>> GetQueuedZoneIntegrationsAsync();

        /// <summary>
        /// The payload is a raw Stream rather than a DTO, so the caller reads the content itself,
        /// as with DownloadIntegrationVersionAsync.
        /// </summary>
        Task<RestResult<Stream>> GetDispatchAsync(ulong zoneIntegrationLogId);

        Task<RestResult<ZoneIntegrationDto>> ReplaceZoneIntegrationAsync(ulong zoneIntegrationId);

        Task<RestResult<WidgetTemplateDto>> CreateWidgetTemplateAsync(WidgetTemplateDto widgetTemplateDto);

        Task<RestResult<WidgetTemplateDto>> UpdateWidgetTemplateAsync(ulong widgetTemplateId, WidgetTemplateDto widgetTemplateDto);

        /// <summary>
        /// The image goes in as an UploadFile and comes back as an UploadDto, through a call
        /// separate from UpdateWidgetTemplateAsync.
        /// </summary>
        Task<RestResult<UploadDto>> UpdateWidgetTemplateImageAsync(ulong widgetTemplateId, UploadFile image);

        Task<RestResult<WidgetTemplateDto>> GetWidgetTemplateAsync(ulong widgetTemplateId);

        Task<RestResult<QueryResultDto<WidgetTemplateDto>>> GetWidgetTemplatesByDomainTypesAsync(WidgetTemplateQueryDto queryDto);

        Task<RestResult<CollectionDto<VendorUsagePlanDto>>> GetVendorUsagePlansAsync();

        Task<RestResult<CollectionDto<ApiGatewayResourceDto>>> GetDeveloperApiResourcesAsync();

        Task<RestResult<QueryResultDto<DairyFileTransferDto>>> GetDairyFileTransfersAsync(ulong dairyId, DairyFileTransferQueryDto filter);

        Task<RestResult<CollectionDto<ZoneIntegrationTypeVersionDto>>> GetZoneIntegrationTypeVersionsAsync();

        Task<RestResult<ZoneIntegrationTypeVersionDto>> CreateZoneIntegrationTypeVersionAsync(ZoneIntegrationTypeVersionDto zoneIntegrationTypeVersionDto);

        Task<RestResult<ZoneIntegrationTypeVersionDto>> UpdateZoneIntegrationTypeVersionAsync(ulong zoneIntegrationTypeVersionId, ZoneIntegrationTypeVersionDto zoneIntegrationTypeVersionDto);

        Task<RestResult<CollectionDto<FileMetadataDto>>> GetIntegrationVersionsAsync(ZoneIntegrationType integrationType);

        /// <summary>
        /// integrationVersion is a plain string, and updateChannel is null when omitted.
        /// </summary>
        Task<RestResult<Stream>> DownloadIntegrationVersionAsync(ZoneIntegrationType integrationType, string integrationVersion, string updateChannel = default);
        
        /// <summary>
        /// When integrationTypes is omitted, null is passed rather than an empty list.
        /// </summary>
        Task<RestResult<CollectionDto<ZoneIntegrationVersionCountDto>>> GetIntegrationVersionCountsAsync(IList<ZoneIntegrationType> integrationTypes = default);

        /// <summary>
        /// The readme travels as a markdown string in both directions: this call returns it, and
        /// UpdateReadMeAsync sends it and reports success as a bool.
        /// </summary>
        Task<RestResult<string>> GetReadMeAsync(ZoneIntegrationType zoneIntegrationType);

        Task<RestResult<bool>> UpdateReadMeAsync(ZoneIntegrationType zoneIntegrationType, string readMeMarkdown);

        Task<RestResult<CollectionDto<CarePackageMetricsDto>>> GetCarePackageMetricsAsync(int daysBack, SummaryResolution summaryResolution);

        /// <summary>
        /// Takes a DC305WorklistDto for one dairy and returns a HerdWorklistDto, a different shape
        /// from its input.
        /// </summary>
        Task<RestResult<HerdWorklistDto>> StoreDC305WorklistAsync(ulong dairyId, DC305WorklistDto dc305WorklistDto);

        Task<RestResult<bool>> DeleteUserAsync(ulong userId);

        Task<RestResult<bool>> UndeleteUserAsync(ulong userId);

        Task<RestResult<DairyCompleteDto>> GetDairyByHerdCodeAsync(string herdCode);

        Task<RestResult<CollectionDto<AdminUserFeatureSummaryDto>>> GetUserFeaturesForCompanyAsync(ulong companyId);

        Task<RestResult<CollectionDto<AdminUserFeatureSummaryDto>>> GetUserFeaturesWithConnectedDairiesAsync();

        /// <summary>
        /// Create and update both take and return UserFeatureCreateDto, while the reads return
        /// AdminUserFeatureSummaryDto.
        /// </summary>
        Task<RestResult<UserFeatureCreateDto>> CreateUserFeatureAsync(ulong companyId, UserFeatureCreateDto feature);

        Task<RestResult<UserFeatureCreateDto>> UpdateUserFeatureAsync(ulong companyId, ulong featureId, UserFeatureCreateDto feature);

        Task<RestResult<AdminUserFeatureSummaryDto>> GetUserFeatureByFeatureIdAsync(ulong featureId);

        /// <summary>
        /// Combines a filter DTO with a SortingDto typed by FeatureUserSort, which fixes what the
        /// results can be ordered by.
        /// </summary>
        Task<RestResult<QueryResultDto<FeatureMinimalUserIdentityDto>>> GetFeatureUsersAsync(ulong featureId, FeatureUserQueryDto queryDto, SortingDto<FeatureUserSort> sortingDto);

        Task<RestResult<bool>> AssignUserToFeatureAsync(ulong featureId, FeatureInviteDto invite);

        Task<RestResult<bool>> UpdateUserFeatureRolesAsync(ulong featureId, UserFeatureRolesUpdateDto userFeatureRolesUpdateDto);

        Task<RestResult<bool>> RemoveUserFromFeatureAsync(ulong featureId, ulong userId);

        Task<RestResult<bool>> ResendInviteToUserAsync(ulong featureId, ulong userId);
    }
}
