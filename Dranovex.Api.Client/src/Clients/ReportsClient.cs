/*
 * Reads stored reports and manages report data sources for either a company or a dairy. Each
 * method turns the entity type into a route root through GetBaseUri, appends the entity id and a
 * reports path, and sends the request through the shared IRestClient. Paged reads build a QueryDto
 * from page and pageSize and append its query string, while updates and deletes return only a bool
 * result.
 */
namespace Dranovex.Api.Client.Clients
{
    using System.Threading.Tasks;
    using Dranovex.Api.Client.Clients.Interfaces;
    using Dranovex.Api.Client.RestClient;
    using Dranovex.Api.Client.Result;
    using Dranovex.Api.Shared.Models;
    using Dranovex.Api.Shared.Models.Ops;
    using Dranovex.Api.Shared.Models.Reporting;
    using Dranovex.Models.Ops;

    public class ReportsClient : IReportsClient
    {
        private const string DairyBaseUri   = "dairies";
        private const string CompanyBaseUri = "companies";
        private readonly IRestClient _restClient;

        public ReportsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// For example, Dairy, entity 7, data source 3 and no zone give
        /// dairies/7/reports?reportDataSourceId=3&amp;{paging}&amp;zoneId= with an empty zone
        /// value, because a null nullable interpolates as an empty string.
        /// </summary>
        public async Task<RestResult<QueryResultDto<StoredReportDto>>> GetStoredReportsByDataSourceAsync(ulong entityId, EntityType entityType, ulong reportDataSourceId, int page, int pageSize, ulong? zoneId = null)
        {
            var queryDto = new QueryDto() { Page = page, PageSize = pageSize };
            return await _restClient.GetAsync<QueryResultDto<StoredReportDto>>(
                $"{GetBaseUri(entityType)}/{entityId}/reports?reportDataSourceId={reportDataSourceId}&{queryDto.AsQueryString()}&zoneId={zoneId}");
        }

        public async Task<RestResult<StoredReportDto>> GetStoredReportByIdAsync(ulong entityId, EntityType entityType, ulong reportId)
        {
            return await _restClient.GetAsync<StoredReportDto>($"{GetBaseUri(entityType)}/{entityId}/reports/{reportId}");
        }

        /// <summary>
        /// The parameter order here puts entityType before entityId, unlike the stored report
        /// methods above.
        /// </summary>
        public async Task<RestResult<QueryResultDto<ReportDataSourceDto>>> GetReportDataSourcesAsync(EntityType entityType, ulong entityId, int page, int pageSize, DomainType? domainType = null,
            bool includeDisabled = false, bool includeDeleted = false)
        {
            var queryDto = new QueryDto() {Page = page, PageSize = pageSize};
            // A null domainType is sent as an empty domainType= value, and the two flags appear as
            // True or False.
            return await _restClient.GetAsync<QueryResultDto<ReportDataSourceDto>>(
                $"{GetBaseUri(entityType)}/{entityId}/reports/datasources?{queryDto.AsQueryString()}&domainType={domainType}&includeDisabled={includeDisabled}&includeDeleted={includeDeleted}");
        }

        public async Task<RestResult<ReportDataSourceDto>> GetReportDataSourceByIdAsync(EntityType entityType, ulong entityId, ulong reportDataSourceId)
        {
            return await _restClient.GetAsync<ReportDataSourceDto>($"{GetBaseUri(entityType)}/{entityId}/reports/datasources/{reportDataSourceId}");
        }

        public async Task<RestResult<ReportDataSourceCreateDto>> CreateReportDataSourceAsync(EntityType entityType, ulong entityId, ReportDataSourceCreateDto reportDataSource)
        {
            // The response is read back as the same create dto type that was posted.
            return await _restClient.PostAsync<ReportDataSourceCreateDto>($"{GetBaseUri(entityType)}/{entityId}/reports/datasources", reportDataSource);
        }

        /// <summary>
        /// reportDefinitionId fills the same path slot that reportDataSourceId fills in the get and
        /// delete calls.
        /// </summary>
        public async Task<RestResult<bool>> UpdateReportDataSourceAsync(EntityType entityType, ulong entityId, ulong reportDefinitionId, ReportDataSourceUpdateDto reportDataSource)
        {
            return (await _restClient.PutAsync<ReportDataSourceUpdateDto>(
                $"{GetBaseUri(entityType)}/{entityId}/reports/datasources/{reportDefinitionId}", reportDataSource)).ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> DeleteReportDataSourceAsync(EntityType entityType, ulong entityId, ulong reportDataSourceId)
        {
            return (await _restClient.DeleteAsync<string>($"{GetBaseUri(entityType)}/{entityId}/reports/datasources/{reportDataSourceId}")).ToBooleanRestResult();
        }

        /// <summary>
        /// Maps Company to companies and Dairy to dairies. Any other entity type gives an empty
        /// root, so the path then starts with a slash followed by the entity id.
        /// </summary>
        private string GetBaseUri(EntityType entityType)
        {
            switch (entityType)
            {
                case EntityType.Company:
                    return CompanyBaseUri;
                case EntityType.Dairy:
                    return DairyBaseUri;
                default:
                    return string.Empty;
            }
        }
    }
}
