/*
 * Declares dairy support file routes for Refit, which generates the implementation from the
 * attributes and fills each {name} in a template from the parameter of that name. The calls list
 * files across all dairies or within one dairy, fetch download URLs (optionally for a specific
 * file version) and page through transfer history.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client
{
    public interface IDCSupportClient
    {
        [Get("/support/files?filename={filename}")]
        Task<CollectionDto<DairySupportFileDto>> GetDairiesFilesAsync(string filename = "");

        [Get("/dairies/{dairyId}/files?filename={filename}")]
        Task<CollectionDto<DairySupportFileDto>> GetDairyFilesAsync(ulong dairyId, string filename = "");

        [Get("/dairies/{dairyId}/files/{filename}")]
        Task<string> GetDairyFileDownloadUrlAsync(ulong dairyId, string filename);
        
        [Get("/dairies/{dairyId}/history/{filename}?page={page}&pageSize={pageSize}")]
        Task<QueryResultDto<DairySupportTransferRecordDto>> GetDairyFileTransferHistoryAsync(ulong dairyId, int page = 1, int pageSize = 15, string filename = "");

        [Get("/dairies/{dairyId}/history?page={page}&pageSize={pageSize}")]
        Task<QueryResultDto<DairySupportTransferRecordDto>> GetDairyTransferHistoryAsync(ulong dairyId, int page = 1, int pageSize = 15);

        [Get("/dairies/{dairyId}/versions/{filename}")]
        Task<CollectionDto<DairySupportFileVersionDto>> GetDairyFileVersionsHistoryAsync(ulong dairyId, string filename);       

        [Get("/dairies/{dairyId}/versions/{filename}/{versionId}")]
        Task<string> GetDairyFileDownloadUrlByVersionAsync(ulong dairyId, string filename, string versionId);
    }
}
