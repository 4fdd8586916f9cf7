/*
 * Wraps the administrative HTTP endpoints in typed asynchronous calls. Each method builds a
 * relative path from the route-segment constants, identifiers and an optional query string, then
 * hands it to the injected REST client. Most methods return the REST client's result unchanged.
 * Those that only report success convert the typed response with ToBooleanRestResult, and
 * GetAllDairyZonesAsync repackages it into a Result holding either the value or the HTTP status
 * code. The REST client is the class's only state, so no call depends on an earlier one having
 * been made. Paging and filter objects become query text through their AsQueryString extension,
 * and arrays or lists through ToQueryString.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Auth;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Api.Shared.Models.Reporting.Files;
using Dranovex.Models.Extensions;
using Dranovex.Models.Ops;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Client.Clients.Admin
{
    /// <summary>
    /// Implements IAdminClient purely by delegation. Most paths start from the constants below, but
    /// some methods write "admin/..." literally and some call routes outside the admin root, such
    /// as dairy reports, file transfers and integration readmes.
    /// </summary>
    public class AdminClient : IAdminClient
    {
        /// <summary>
        /// Route roots joined with "/" into each path. BaseAdminUri prefixes the admin-only routes.
        /// BaseDairiesUri and BaseCompanyUri also appear without it for entity routes such as zones
        /// and widget definitions.
        /// </summary>
        private const string BaseAdminUri = "admin";
        private const string BaseAuthUri = "auth";
        private const string BaseDairiesUri = "dairies";
        private const string BaseUsersUri = "users";
        private const string BaseCompanyUri = "companies";
        private const string BaseSystemMessagesUri = "systemMessages";
        /// <summary>
        /// The single collaborator. Every request goes through it, and being readonly it cannot be
        /// replaced after construction.
        /// </summary>
        private readonly IRestClient _restClient;

        public AdminClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// Builds a paging query from page and pageSize and always appends includeDeleted=true, so
        /// deleted zones are listed alongside live ones. Unlike the other methods, it unwraps the
        /// RestResult into a Result instead of passing it through.
        /// </summary>
        public async Task<Result<QueryResultDto<AdminZoneDto>,HttpStatusCode>> GetAllDairyZonesAsync(ulong dairyId, int page, int pageSize)
        {
            var queryDto = new QueryDto { Page = page, PageSize = pageSize };
            var filter = queryDto.AsQueryString();
            var restResult = await _restClient.GetAsync<QueryResultDto<AdminZoneDto>>($"{BaseDairiesUri}/{dairyId}/zones?{filter}&includeDeleted=true");
            // On failure only the HTTP status code is carried into the Result; the success value
            // is used only on the path below.
            if (!restResult.IsSuccessResult) return new Result<QueryResultDto<AdminZoneDto>, HttpStatusCode>(restResult.HttpStatusCode);

            return new Result<QueryResultDto<AdminZoneDto>, HttpStatusCode>(restResult.SuccessValue);

        }

        /// <summary>
        /// Lists a user's dairy access requests under the admin users route; all filtering comes
        /// from the filter object's query text.
        /// </summary>
        public async Task<RestResult<QueryResultDto<DairyAccessRequestDto>>> GetUserDairyAccessRequestsAsync(
            ulong userId,
            AccessRequestQueryDto filter)
        {
            return await _restClient.GetAsync<QueryResultDto<DairyAccessRequestDto>>(
                $"{BaseAdminUri}/{BaseUsersUri}/{userId}/requests/dairies?{filter.AsQueryString()}");
        }

        /// <summary>
        /// Posts the initialization payload and returns the dairy the server reports back.
        /// </summary>
        public async Task<RestResult<DairyDto>> InitializeDairyAsync(
            DairyInitializeDto dairyInitializeDto)
        {
            return await _restClient.PostAsync<DairyDto>(
                $"{BaseAdminUri}/{BaseDairiesUri}/initialize",
                dairyInitializeDto);
        }

        /// <summary>
        /// Undeletes a company by posting to its undelete route with no body; the string response
        /// is reduced to a boolean result.
        /// </summary>
        public async Task<RestResult<bool>> UndeleteCompanyAsync(ulong companyId)
        {
            var uri = $"{BaseAdminUri}/{BaseCompanyUri}/{companyId}/undelete";
            return (await _restClient.PostAsync<string>(uri)).ToBooleanRestResult();
        }

        /// <summary>
        /// Uses the literal path "admin/dairies", which is the same as BaseAdminUri joined with
        /// BaseDairiesUri.
        /// </summary>
        public async Task<RestResult<QueryResultDto<AdminDairySummaryDto>>> FindDairiesAsync(
            DairyQueryDto dairyQueryDto)
        {
            return await _restClient.GetAsync<QueryResultDto<AdminDairySummaryDto>>(
                $"admin/dairies?{dairyQueryDto.AsQueryString()}");
        }

        /// <summary>
        /// Fetches one user's admin profile by id.
        /// </summary>
        public async Task<RestResult<AdminUserProfileDto>> GetUserProfileAsync(ulong userId)
        {
            return await _restClient.GetAsync<AdminUserProfileDto>(
                $"{BaseAdminUri}/{BaseUsersUri}/{userId}");
        }

        /// <summary>
        /// The response is read as DairyDto, but only the outcome reaches the caller through
        /// ToBooleanRestResult; the typed body is not returned.
        /// </summary>
        public async Task<RestResult<bool>> UpdateUserProfileAsync(ulong userId, UserProfileUpdateDto userProfileDto)
        {
            return (await _restClient.PutAsync<DairyDto>(
                $"{BaseAdminUri}/{BaseUsersUri}/{userId}/profile",
                userProfileDto)).ToBooleanRestResult();
        }

        /// <summary>
        /// Posts an empty object as the body to the impersonate route for the given user, and
        /// returns the login token from the response.
        /// </summary>
        public async Task<RestResult<LoginTokenDto>> ImpersonateAsync(ulong userId)
        {
            return await _restClient.PostAsync<LoginTokenDto>(
                $"{BaseAdminUri}/{BaseAuthUri}/impersonate/{userId}", new object());
        }

        /// <summary>
        /// includeDeleted is formatted through bool's ToString, so the query carries
        /// "includeDeleted=True" or "includeDeleted=False".
        /// </summary>
        public async Task<RestResult<QueryResultDto<AdminUserProfileDto>>> FindUsersAsync(
            QueryDto queryDto,
            bool includeDeleted)
        {
            return await _restClient.GetAsync<QueryResultDto<AdminUserProfileDto>>(
                $"{BaseAdminUri}/{BaseUsersUri}?{queryDto.AsQueryString()}&includeDeleted={includeDeleted}");
        }

        /// <summary>
        /// Creates a company by posting to the admin companies collection route, returning the
        /// company the server reports.
        /// </summary>
        public async Task<RestResult<CompanyDto>> InitializeCompanyAsync(CompanyCreateDto company)
        {
            return await _restClient.PostAsync<CompanyDto>(
                $"{BaseAdminUri}/{BaseCompanyUri}", company);
        }

        /// <summary>
        /// Deletes a company by id and reports only success; UndeleteCompanyAsync reverses it
        /// through a separate POST route.
        /// </summary>
        public async Task<RestResult<bool>> DeleteCompanyAsync(ulong companyId)
        {
            return (await _restClient.DeleteAsync<bool>(
                $"{BaseAdminUri}/{BaseCompanyUri}/{companyId}")).ToBooleanRestResult();
        }

        /// <summary>
        /// Like FindDairiesAsync, writes its admin path literally rather than from the constants.
        /// </summary>
        public async Task<RestResult<QueryResultDto<AdminCompanySummaryDto>>> FindCompaniesAsync(
            QueryDto queryDto)
        {
            return await _restClient.GetAsync<QueryResultDto<AdminCompanySummaryDto>>(
                $"admin/companies?{queryDto.AsQueryString()}");
        }

        /// <summary>
        /// Lists zone integrations the server currently reports as suspended.
        /// </summary>
        public async Task<RestResult<CollectionDto<SuspendedZoneIntegrationDto>>> GetSuspendedZoneIntegrationsAsync()
        {
            return await _restClient.GetAsync<CollectionDto<SuspendedZoneIntegrationDto>>(
                $"{BaseAdminUri}/integrations/zones/suspended");
        }

        /// <summary>
        /// The address type is written into the path by its enum member name, so renaming a member
        /// changes the route segment sent.
        /// </summary>
        public async Task<RestResult<AddressDto>> GetUserAddressAsync(ulong userId, AddressType addressType)
        {
            return await _restClient.GetAsync<AddressDto>(
                $"{BaseAdminUri}/{BaseUsersUri}/{userId}/address/{addressType}");
        }
        /// <summary>
        /// Uses the same route as GetUserAddressAsync but with PUT; the response is reduced to a
        /// boolean result.
        /// </summary>
        public async Task<RestResult<bool>> UpdateUserAddressAsync(ulong userId, AddressType addressType, AddressDto addressDto)
        {
            return (await _restClient.PutAsync<AddressDto>(
                $"{BaseAdminUri}/{BaseUsersUri}/{userId}/address/{addressType}",
                addressDto)).ToBooleanRestResult();
        }

        /// <summary>
        /// daysBack is sent as given, with no range check, and resolution by enum name. For
        /// example, 7 and a member named R produce "...activity?daysBack=7&amp;resolution=R".
        /// </summary>
        public async Task<RestResult<CollectionDto<ZoneIntegrationQueueHistorySummaryDto>>> GetZoneIntegrationQueueHistorySummariesAsync(int daysBack, SummaryResolution resolution)
        {
            return await _restClient.GetAsync<CollectionDto<ZoneIntegrationQueueHistorySummaryDto>>($"{BaseAdminUri}/integrations/zones/activity?daysBack={daysBack}&resolution={resolution}");
        }

        /// <summary>
        /// Lists integrations the server flags as unhealthy.
        /// </summary>
        public async Task<RestResult<CollectionDto<UnhealthyZoneIntegrationDto>>> GetUnhealthyZoneIntegrationsAsync()
        {
            return await _restClient.GetAsync<CollectionDto<UnhealthyZoneIntegrationDto>>(
                $"{BaseAdminUri}/integrations/unhealthy");
        }

        /// <summary>
        /// The plain password string is the PUT body for the user's password route; only success is
        /// passed back.
        /// </summary>
        public async Task<RestResult<bool>> SetUserPasswordAsync(ulong userId, string password)
        {
            return (await _restClient.PutAsync<AddressDto>(
                $"{BaseAdminUri}/{BaseUsersUri}/{userId}/password",
                password)).ToBooleanRestResult();
        }

        /// <summary>
        /// System messages share one route root. POST on the collection creates a message and
        /// returns it; the id-based PUT, GET and DELETE below update, read and remove one, and
        /// update and delete report only success.
        /// </summary>
        public async Task<RestResult<SystemMessageDto>> CreateSystemMessageAsync(SystemMessageUpsertDto systemMessage)
        {
           return await _restClient.PostAsync<SystemMessageDto>(
               $"{BaseAdminUri}/{BaseSystemMessagesUri}", systemMessage);
        }

        public async Task<RestResult<bool>> UpdateSystemMessageAsync(ulong systemMessageId,
            SystemMessageUpsertDto systemMessage)
        {
            return (await _restClient.PutAsync<DairyDto>(
                $"{BaseAdminUri}/{BaseSystemMessagesUri}/{systemMessageId}",
                systemMessage)).ToBooleanRestResult();
        }

        public async Task<RestResult<SystemMessageDto>> GetSystemMessageAsync(ulong systemMessageId)
        {
           return await _restClient.GetAsync<SystemMessageDto>(
               $"{BaseAdminUri}/{BaseSystemMessagesUri}/{systemMessageId}");
        }

        public async Task<RestResult<CollectionDto<SystemMessageDto>>> GetSystemMessagesAsync()
        {
            return await _restClient.GetAsync<CollectionDto<SystemMessageDto>>(
                $"{BaseAdminUri}/{BaseSystemMessagesUri}");
        }

        public async Task<RestResult<bool>> DeleteSystemMessageAsync(ulong systemMessageId)
        {
            return (await _restClient.DeleteAsync<bool>(
                $"{BaseAdminUri}/{BaseSystemMessagesUri}/{systemMessageId}")).ToBooleanRestResult();
        }

        /// <summary>
        /// Lists widget definitions for a dairy or company, combining paging and an optional
        /// domain-type list into one query.
        /// </summary>
        public async Task<RestResult<QueryResultDto<AdminWidgetDefinitionDto>>> GetWidgetDefinitionsAsync(
            EntityType entityType, ulong entityId, DomainType[] domainTypes, int page, int pageSize)
        {
            var pagingFilters = new QueryDto()
            {
                Page = page,
                PageSize = pageSize
            };

            // The query key comes from nameof, so it is "domainTypes"; renaming the parameter
            // would change the key the server receives.
            var listQueryString = domainTypes.ToQueryString(nameof(domainTypes));
            // Blank parts are dropped before joining, so an empty domain-type list yields only the
            // paging text, with no stray "&".
            var filters = new[] { pagingFilters.AsQueryString(), listQueryString }
              .Where(p => !string.IsNullOrWhiteSpace(p));

            var queryString = string.Join("&", filters);

            // Any entity type other than Dairy is routed under the companies root, and neither
            // branch is under the admin prefix.
            var uri = entityType == EntityType.Dairy ? BaseDairiesUri : BaseCompanyUri;

            return await _restClient.GetAsync<QueryResultDto<AdminWidgetDefinitionDto>>(
                $"{uri}/{entityId}/reports/widgets/definitions?{queryString}");
        }


        /// <summary>
        /// Fetches a dairy's activities for a single day from the admin dairies route.
        /// </summary>
        public async Task<RestResult<CollectionDto<DairyActivityDto>>> GetDairyActivitiesAsync(ulong dairyId, DateTimeOffset date)
        {
            // Only the calendar date is sent, and any time or offset is discarded.
            // The short date pattern of the invariant culture is used, so the text of the date
            // parameter does not depend on the culture the client runs under.
            return await _restClient.GetAsync<CollectionDto<DairyActivityDto>>(
                $"{BaseAdminUri}/dairies/{dairyId}/activities?date={date.Date.ToString("d", CultureInfo.InvariantCulture)}");
        }

        /// <summary>
        /// Returns per-integration statistics as one collection with no paging.
        /// </summary>
        public async Task<RestResult<CollectionDto<ZoneIntegrationStatisticsDto>>> GetZoneIntegrationStatisticsAsync()
        {
            return await _restClient.GetAsync<CollectionDto<ZoneIntegrationStatisticsDto>>(
                $"{BaseAdminUri}/integrations/zones/statistics");
        }

        /// <summary>
        /// The integration type becomes a path segment by enum name; includeDisabled defaults to
        /// false and is appended as True or False after the paging query.
        /// </summary>
        public async Task<RestResult<QueryResultDto<ZoneIntegrationDto>>> GetZoneIntegrationsByTypeAsync(
            ZoneIntegrationType integrationType, QueryDto queryDto, bool includeDisabled = false)
        {
            return await _restClient.GetAsync<QueryResultDto<ZoneIntegrationDto>>(
                $"{BaseAdminUri}/integrations/{integrationType}?{queryDto.AsQueryString()}&includeDisabled={includeDisabled}");
        }

        /// <summary>
        /// Pages through login sessions using only the query object's text.
        /// </summary>
        public async Task<RestResult<QueryResultDto<AdminLoginSessionDto>>> GetLoginSessionsAsync(QueryDto queryDto)
        {
            return await _restClient.GetAsync<QueryResultDto<AdminLoginSessionDto>>(
                $"{BaseAdminUri}/loginSessions?{queryDto.AsQueryString()}");
        }

        /// <summary>
        /// Lists integrations currently waiting in the server's queue.
        /// </summary>
        public async Task<RestResult<CollectionDto<QueuedZoneIntegrationDto>>> GetQueuedZoneIntegrationsAsync()
        {
            return await _restClient.GetAsync<CollectionDto<QueuedZoneIntegrationDto>>(
                $"{BaseAdminUri}/integrations/queued");
        }

        /// <summary>
        /// Requests the response body as a Stream instead of a deserialized DTO, for the dispatch
        /// tied to one integration log id.
        /// </summary>
        public async Task<RestResult<Stream>> GetDispatchAsync(ulong zoneIntegrationLogId)
        {
            return await _restClient.GetAsync<Stream>(
                $"{BaseAdminUri}/integrations/dispatch/{zoneIntegrationLogId}");
        }

        /// <summary>
        /// Issues a GET to the integration's replace route and returns the integration the server
        /// sends back.
        /// </summary>
        public async Task<RestResult<ZoneIntegrationDto>> ReplaceZoneIntegrationAsync(ulong zoneIntegrationId)
        {
            return await _restClient.GetAsync<ZoneIntegrationDto>($"{BaseAdminUri}/integrations/{zoneIntegrationId}/replace");
        }

        /// <summary>
        /// Creates a widget template by posting the DTO to the templates route, returning the
        /// stored template.
        /// </summary>
        public async Task<RestResult<WidgetTemplateDto>> CreateWidgetTemplateAsync(
           WidgetTemplateDto widgetTemplateDto)
        {
            return await _restClient.PostAsync<WidgetTemplateDto>(
                $"{BaseAdminUri}/widgets/templates",
                widgetTemplateDto);
        }

        /// <summary>
        /// Updates the template with the given id via PUT; unlike the boolean-returning updates,
        /// this one returns the template from the response.
        /// </summary>
        public async Task<RestResult<WidgetTemplateDto>> UpdateWidgetTemplateAsync(ulong widgetTemplateId,
            WidgetTemplateDto widgetTemplateDto)
        {
            return await _restClient.PutAsync<WidgetTemplateDto>(
                $"{BaseAdminUri}/widgets/templates/{widgetTemplateId}",
                widgetTemplateDto);
        }

        /// <summary>
        /// Uploads the image through PostFileAsync with the form field name "Image", returning the
        /// upload description.
        /// </summary>
        public async Task<RestResult<UploadDto>> UpdateWidgetTemplateImageAsync(ulong widgetTemplateId, UploadFile image)
        {
            return await _restClient.PostFileAsync<UploadDto>(
               $"{BaseAdminUri}/widgets/templates/{widgetTemplateId}/image", image, "Image");
        }

        /// <summary>
        /// Fetches one widget template by id.
        /// </summary>
        public async Task<RestResult<WidgetTemplateDto>> GetWidgetTemplateAsync(ulong widgetTemplateId)
        {
            return await _restClient.GetAsync<WidgetTemplateDto>(
               $"{BaseAdminUri}/widgets/templates/{widgetTemplateId}");
        }

        /// <summary>
        /// All filtering comes from the query object; its text is appended directly after "?".
        /// </summary>
        public async Task<RestResult<QueryResultDto<WidgetTemplateDto>>> GetWidgetTemplatesByDomainTypesAsync(WidgetTemplateQueryDto queryDto)
        {
            var queryParams = queryDto.AsQueryString();
            return await _restClient.GetAsync<QueryResultDto<WidgetTemplateDto>>(
                $"{BaseAdminUri}/widgets/templates?" + queryParams);
        }

        /// <summary>
        /// Lists vendor usage plans from the admin companies route.
        /// </summary>
        public async Task<RestResult<CollectionDto<VendorUsagePlanDto>>> GetVendorUsagePlansAsync()
        {
            return await _restClient.GetAsync<CollectionDto<VendorUsagePlanDto>>(
                $"{BaseAdminUri}/companies/usagePlans");
        }

        /// <summary>
        /// Lists the developer API resources known to the server.
        /// </summary>
        public async Task<RestResult<CollectionDto<ApiGatewayResourceDto>>> GetDeveloperApiResourcesAsync()
        {
            return await _restClient.GetAsync<CollectionDto<ApiGatewayResourceDto>>(
                $"{BaseAdminUri}/developerApi/resources");
        }

        /// <summary>
        /// Uses a dairy route outside the admin prefix, with the filter's query text appended.
        /// </summary>
        public async Task<RestResult<QueryResultDto<DairyFileTransferDto>>> GetDairyFileTransfersAsync(ulong dairyId, DairyFileTransferQueryDto filter)
        {
            return await _restClient.GetAsync<QueryResultDto<DairyFileTransferDto>>($"dairies/{dairyId}/filetranfers?{filter.AsQueryString()}");
        }

        /// <summary>
        /// Lists all integration type versions without paging.
        /// </summary>
        public async Task<RestResult<CollectionDto<ZoneIntegrationTypeVersionDto>>> GetZoneIntegrationTypeVersionsAsync()
        {
            return await _restClient.GetAsync<CollectionDto<ZoneIntegrationTypeVersionDto>>(
                $"{BaseAdminUri}/integrations/typeversions");
        }

        /// <summary>
        /// Create (POST on the collection) and update (PUT with an id) both return the version DTO
        /// from the response.
        /// </summary>
        public async Task<RestResult<ZoneIntegrationTypeVersionDto>> CreateZoneIntegrationTypeVersionAsync(ZoneIntegrationTypeVersionDto zoneIntegrationTypeVersionDto)
        {
            return await _restClient.PostAsync<ZoneIntegrationTypeVersionDto>(
                $"{BaseAdminUri}/integrations/typeversions",
                zoneIntegrationTypeVersionDto);
        }

        public async Task<RestResult<ZoneIntegrationTypeVersionDto>> UpdateZoneIntegrationTypeVersionAsync(ulong zoneIntegrationTypeVersionId, ZoneIntegrationTypeVersionDto zoneIntegrationTypeVersionDto)
        {
           return await _restClient.PutAsync<ZoneIntegrationTypeVersionDto>(
               $"{BaseAdminUri}/integrations/typeversions/{zoneIntegrationTypeVersionId}",
               zoneIntegrationTypeVersionDto);
        }

        /// <summary>
        /// Lists file metadata for the published versions of one integration type.
        /// </summary>
        public async Task<RestResult<CollectionDto<FileMetadataDto>>> GetIntegrationVersionsAsync(ZoneIntegrationType integrationType)
        {
            return await _restClient.GetAsync<CollectionDto<FileMetadataDto>>(
               $"{BaseAdminUri}/integrations/{integrationType}/versions");
        }

        /// <summary>
        /// Downloads one integration version as a Stream; the channel, when given, narrows the
        /// request.
        /// </summary>
        public async Task<RestResult<Stream>> DownloadIntegrationVersionAsync(
            ZoneIntegrationType integrationType, string integrationVersion, string updateChannel = null)
        {
            // A null or empty channel adds nothing. For example, channel "beta" with version
            // "1.2.0" yields ".../versions/1.2.0?updateChannel=beta".
            string channelQueryString = string.IsNullOrEmpty(updateChannel) ? "" : $"?updateChannel={updateChannel}";
            return await _restClient.GetAsync<Stream>(
                $"{BaseAdminUri}/integrations/{integrationType}/versions/{integrationVersion}{channelQueryString}");
        }

        /// <summary>
        /// The list is optional and becomes a repeated "integrationTypes" query key.
        /// </summary>
        public async Task<RestResult<CollectionDto<ZoneIntegrationVersionCountDto>>> GetIntegrationVersionCountsAsync(IList<ZoneIntegrationType> integrationTypes = null)
        {
            // If ToQueryString yields blank text, the Where drops it and the path ends with a bare
            // "?".
            var filters = new[] { integrationTypes.ToQueryString(nameof(integrationTypes)) }
                .Where(p => !string.IsNullOrWhiteSpace(p));

            var queryString = string.Join("&", filters);

            return await _restClient.GetAsync<CollectionDto<ZoneIntegrationVersionCountDto>>(
                $"{BaseAdminUri}/integrations/versionCounts?{queryString}");
        }

        /// <summary>
        /// Readme routes sit under integrations/zones rather than the admin prefix; the markdown is
        /// read as a plain string.
        /// </summary>
        public async Task<RestResult<string>> GetReadMeAsync(ZoneIntegrationType zoneIntegrationType)
        {
            return await _restClient.GetAsync<string>(
                $"integrations/zones/{zoneIntegrationType}/readme");
        }

        /// <summary>
        /// PUTs the markdown string as the body and returns the server's boolean directly, not
        /// through ToBooleanRestResult.
        /// </summary>
        public async Task<RestResult<bool>> UpdateReadMeAsync(ZoneIntegrationType zoneIntegrationType,
            string readMeMarkdown)
        {
            return await _restClient.PutAsync<bool>($"integrations/zones/{zoneIntegrationType}/readme", readMeMarkdown);
        }

        /// <summary>
        /// Both values travel as path segments here, whereas the zone activity summaries send the
        /// same kind of values as query parameters.
        /// </summary>
        public async Task<RestResult<CollectionDto<CarePackageMetricsDto>>> GetCarePackageMetricsAsync(int daysBack, SummaryResolution summaryResolution)
        {
            return await _restClient.GetAsync<CollectionDto<CarePackageMetricsDto>>($"carePackageLogs/metrics/daysBack/{daysBack}/resolution/{summaryResolution}");
        }

        /// <summary>
        /// Posts a DC305 worklist for the dairy and returns the herd worklist the server builds
        /// from it.
        /// </summary>
        public async Task<RestResult<HerdWorklistDto>> StoreDC305WorklistAsync(ulong dairyId, DC305WorklistDto dc305WorklistDto)
        {
            return await _restClient.PostAsync<HerdWorklistDto>($"{BaseAdminUri}/{BaseDairiesUri}/{dairyId}/integrations/zones/dairycomp/worklists", dc305WorklistDto);
        }

        /// <summary>
        /// Deletes a user by id; UndeleteUserAsync mirrors the company undelete, a body-less POST
        /// reduced to a boolean result.
        /// </summary>
        public async Task<RestResult<bool>> DeleteUserAsync(ulong userId)
        {
            return (await _restClient.DeleteAsync<string>($"{BaseAdminUri}/{BaseUsersUri}/{userId}")).ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> UndeleteUserAsync(ulong userId)
        {
            var uri = $"{BaseAdminUri}/{BaseUsersUri}/{userId}/undelete";
            return (await _restClient.PostAsync<string>(uri)).ToBooleanRestResult();
        }

        /// <summary>
        /// The herd code is inserted into the path as given and the full dairy record is returned.
        /// </summary>
        public async Task<RestResult<DairyCompleteDto>> GetDairyByHerdCodeAsync(string herdCode)
        {
            var url = $"dairies/herdcode/{herdCode}";
            return await _restClient.GetAsync<DairyCompleteDto>(url);
        }

        /// <summary>
        /// Lists feature summaries for one company, while GetUserFeaturesWithConnectedDairiesAsync
        /// reads the cross-company route.
        /// </summary>
        public async Task<RestResult<CollectionDto<AdminUserFeatureSummaryDto>>> GetUserFeaturesForCompanyAsync(ulong companyId)
        {
            return await _restClient.GetAsync<CollectionDto<AdminUserFeatureSummaryDto>>(
                $"{BaseAdminUri}/{BaseCompanyUri}/{companyId}/userFeatures");
        }

        public async Task<RestResult<CollectionDto<AdminUserFeatureSummaryDto>>> GetUserFeaturesWithConnectedDairiesAsync()
        {
            return await _restClient.GetAsync<CollectionDto<AdminUserFeatureSummaryDto>>(
                $"admin/companies/userFeatures");
        }

        /// <summary>
        /// Create (POST) and update (PUT with feature id) both return the feature DTO from the
        /// response.
        /// </summary>
        public async Task<RestResult<UserFeatureCreateDto>> CreateUserFeatureAsync(ulong companyId, UserFeatureCreateDto feature)
        {
            return await _restClient.PostAsync<UserFeatureCreateDto>(
                $"{BaseAdminUri}/{BaseCompanyUri}/{companyId}/userFeatures", feature);
        }

        public async Task<RestResult<UserFeatureCreateDto>> UpdateUserFeatureAsync(ulong companyId, ulong featureId, UserFeatureCreateDto feature)
        {
            return await _restClient.PutAsync<UserFeatureCreateDto>(
                $"{BaseAdminUri}/{BaseCompanyUri}/{companyId}/userFeatures/{featureId}", feature);
        }

        /// <summary>
        /// Fetches one feature summary by id, independent of any company.
        /// </summary>
        public async Task<RestResult<AdminUserFeatureSummaryDto>> GetUserFeatureByFeatureIdAsync(ulong featureId)
        {
            return await _restClient.GetAsync<AdminUserFeatureSummaryDto>(
                $"{BaseAdminUri}/userFeatures/{featureId}");
        }

        /// <summary>
        /// Either query object may be null; the null-conditional then yields empty text for that
        /// part, but the "&amp;" between the two parts is written regardless.
        /// </summary>
        public async Task<RestResult<QueryResultDto<FeatureMinimalUserIdentityDto>>> GetFeatureUsersAsync(ulong featureId, FeatureUserQueryDto queryDto, SortingDto<FeatureUserSort> sortingDto)
        {
            return await _restClient.GetAsync<QueryResultDto<FeatureMinimalUserIdentityDto>>(
                $"{BaseAdminUri}/userFeatures/{featureId}/users?{queryDto?.AsQueryString()}&{sortingDto?.AsQueryString()}");
        }

        /// <summary>
        /// Assignment POSTs and role updates PUT to the same assign route; both report only
        /// success.
        /// </summary>
        public async Task<RestResult<bool>> AssignUserToFeatureAsync(ulong featureId, FeatureInviteDto invite)
        {
            return (await _restClient.PostAsync<FeatureInviteDto>(
                $"{BaseAdminUri}/userFeatures/{featureId}/assign", invite)).ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> UpdateUserFeatureRolesAsync(ulong featureId, UserFeatureRolesUpdateDto userFeatureRolesUpdateDto)
        {
            return (await _restClient.PutAsync<UserFeatureRolesUpdateDto>(
                $"{BaseAdminUri}/userFeatures/{featureId}/assign", userFeatureRolesUpdateDto)).ToBooleanRestResult();
        }

        /// <summary>
        /// Removes one user from a feature and reports only success.
        /// </summary>
        public async Task<RestResult<bool>> RemoveUserFromFeatureAsync(ulong featureId, ulong userId)
        {
            return (await _restClient.DeleteAsync<bool>(
                $"{BaseAdminUri}/userFeatures/{featureId}/users/{userId}")).ToBooleanRestResult();
        }

        /// <summary>
        /// Resends a feature invite with a body-less POST, reduced to a boolean result.
        /// </summary>
        public async Task<RestResult<bool>> ResendInviteToUserAsync(ulong featureId, ulong userId)
        {
            return (await _restClient.PostAsync<bool>(
                $"{BaseAdminUri}/userFeatures/{featureId}/users/{userId}/resend")).ToBooleanRestResult();
        }
    }
}
