/*
 * Refit contract for report data sources and stored reports that belong to an entity, where
 * EntityType and entityId together pick the owner. Data sources support create, read, update and
 * delete, while stored reports can only be read, either listed by data source or fetched by id.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IReportsClient
    {
        /// <summary>
        /// page and pageSize are required query values, a null domainType is left out of the query
        /// string, and the two flags default to false.
        /// </summary>
        [Get("/entities/{entityType}/{entityId}/datasources")]
        Task<RestResult<QueryResultDto<ReportDataSourceDto>>> GetReportDataSourcesAsync(EntityType entityType,
            ulong entityId, int page, int pageSize, DomainType? domainType = null, bool includeDisabled = false,
            bool includeDeleted = false);

        /// <summary>
        /// Unlike the data source routes, this path puts entityId before entityType, so the
        /// arguments must line up with this template; zoneId is optional.
        /// </summary>
        [Post("/entities/{entityId}/reports/{entityType}/{reportDataSourceId}")]
        Task<RestResult<QueryResultDto<StoredReportDto>>> GetStoredReportsByDataSourceAsync(ulong entityId,
            EntityType entityType,
            ulong reportDataSourceId, int page, int pageSize, ulong? zoneId = null);

        [Get("/entities/{entityId}/reports/{entityType}/{reportId}")]
        Task<RestResult<StoredReportDto>> GetStoredReportByIdAsync(ulong entityId, EntityType entityType,
            ulong reportId);

        /// <summary>
        /// The response is typed as the same ReportDataSourceCreateDto that was sent.
        /// </summary>
        [Post("/entities/{entityType}/{entityId}/datasources")]
        Task<RestResult<ReportDataSourceCreateDto>> CreateReportDataSourceAsync(EntityType entityType, ulong entityId,
            ReportDataSourceCreateDto reportDataSource);

        [Put("/entities/{entityType}/{entityId}/datasources/{reportDataSourceId}")]
        Task<RestResult<bool>> UpdateReportDataSourceAsync(EntityType entityType, ulong entityId,
            ulong reportDataSourceId, ReportDataSourceUpdateDto reportDataSource);

        [Delete("/entities/{entityType}/{entityId}/datasources/{reportDataSourceId}")]
        Task<RestResult<bool>> DeleteReportDataSourceAsync(EntityType entityType, ulong entityId,
            ulong reportDataSourceId);

        [Get("/entities/{entityType}/{entityId}/datasources/{reportDataSourceId}")]
        Task<RestResult<ReportDataSourceDto>> GetReportDataSourceByIdAsync(EntityType entityType, ulong entityId,
            ulong reportDataSourceId);
    }
}
