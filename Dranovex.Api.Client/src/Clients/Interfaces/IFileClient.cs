/*
 * Declares the HTTP calls for dairy file transfers, which Refit implements from the attributes.
 * The calls ask for an upload URL, upload a file or a new version as multipart form data, list
 * available files with their version and download history, change a transfer's details or type,
 * and delete it. A download is fetched either by ids or by a token. Each attribute gives the verb
 * and route, and Refit fills each {name} placeholder from the parameter of the same name. Every
 * response is wrapped in a RestResult. The token route hangs directly off the base address, so
 * that call needs no dairy or transfer id.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Models;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Models.Ops;
using Dranovex.Models.Reporting;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IFileClient
    {
        /// <summary>
        /// POSTs a description of the file to upload-url-intent and returns an UploadDto.
        /// </summary>
        [Post("/dairies/{dairyId}/{route}/upload-url-intent")]
        Task<RestResult<UploadDto>> GetFileUploadUrlAsync(ulong dairyId, FileToUploadDto fileToUploadDto);

        /// <summary>
        /// This overload of the token download below finds the file by dairy and transfer id. Its
        /// response is typed as a Stream rather than parsed into a DTO.
        /// </summary>
        [Get("/dairies/{dairyId}/{route}/{dairyFileTransferId}")]
        Task<RestResult<Stream>> GetDairyFileDownloadAsync(ulong dairyId, ulong dairyFileTransferId);

        /// <summary>
        /// The Guid token is the whole path. attachment is not a placeholder, so Refit sends it as
        /// a query parameter.
        /// </summary>
        [Get("/{token}")]
        Task<RestResult<Stream>> GetDairyFileDownloadAsync(Guid token, bool? attachment = null);

        /// <summary>
        /// Only files in the AVAILABLE transfer state are listed, since that state is fixed in the
        /// route. domainType fills a path segment, and Refit flattens the query and sorting DTOs
        /// into query parameters.
        /// </summary>
        [Get("/dairies/{dairyId}/{route}/types/{domainType}/transfer-state/AVAILABLE")]
        Task<RestResult<QueryResultDto<DairyAvailableFileDto>>> GetAvailableFilesAsync(ulong dairyId,
            DomainType domainType, FileTypeQueryDto queryDto, SortingDto<DairyFileTransferSort> sortingDto);

        /// <summary>
        /// Returns the version history of one transfer in pages, with PaginationQueryDto flattened
        /// into the query string.
        /// </summary>
        [Get("/dairies/{dairyId}/{route}/{dairyFileTransferId}/history")]
        Task<RestResult<QueryResultDto<DairyAvailableFileDto>>> GetHistoryAsync(ulong dairyId,
            ulong dairyFileTransferId, [Query(Format = "")] PaginationQueryDto queryDto);

        [Delete("/dairies/{dairyId}/{route}/{dairyFileTransferId}")]
        Task<RestResult<bool>> DeleteFileAsync(ulong dairyId, ulong dairyFileTransferId);

        /// <summary>
        /// Sent as multipart form data: the UploadFile goes in a part named file, and Refit adds
        /// the other non-route parameters (domain type, title, date) as further parts.
        /// </summary>
        [Multipart]
        [Post("/dairies/{dairyId}/{route}")]
        Task<RestResult<DairyAvailableFileDto>> UploadDairyFileAsync(ulong dairyId,
            [AliasAs("file")] UploadFile file, DomainType domainType, string title, DateTimeOffset? fileDate);

        /// <summary>
        /// Sends a new version of an existing transfer with PUT. Unlike the upload above, it takes
        /// the transfer id and no domain type.
        /// </summary>
        [Multipart]
        [Put("/dairies/{dairyId}/{route}/{dairyFileTransferId}/new-version")]
        Task<RestResult<DairyAvailableFileDto>> UpdateDairyFileAsync(ulong dairyId, ulong dairyFileTransferId,
            [AliasAs("file")] UploadFile file, string title, DateTimeOffset? fileDate);

        /// <summary>
        /// Changes a transfer's details with a form-url-encoded body, where the two upload calls
        /// send multipart data.
        /// </summary>
        [Patch("/dairies/{dairyId}/{route}/{dairyFileTransferId}")]
        Task<RestResult<bool>> UpdateDairyFileTransferAsync(ulong dairyId, ulong dairyFileTransferId,
            [Body(BodySerializationMethod.UrlEncoded)] DairyFileTransferUpdateDto dairyFileUpdateDto);

        /// <summary>
        /// The new transfer type is a path segment, so this PATCH carries no DTO.
        /// </summary>
        [Patch("/dairies/{dairyId}/{route}/{dairyFileTransferId}/transfer-type/{transferType}")]
        Task<RestResult<bool>> UpdateDairyFileTransferTypeAsync(ulong dairyId, ulong dairyFileTransferId,
            TransferType transferType);

        /// <summary>
        /// Uses the same paging and result type as GetHistoryAsync, but targets the downloads route
        /// instead of the history route.
        /// </summary>
        [Get("/dairies/{dairyId}/{route}/{dairyFileTransferId}/downloads")]
        Task<RestResult<QueryResultDto<DairyAvailableFileDto>>> GetDownloadsHistoryAsync(ulong dairyId,
            ulong dairyFileTransferId, [Query(Format = "")] PaginationQueryDto queryDto);

        /// <summary>
        /// POSTs to the generate-url route and returns a FileDownloadTokenDto. Downloading by token
        /// is done by the Guid overload of GetDairyFileDownloadAsync.
        /// </summary>
        [Post("/dairies/{dairyId}/{route}/{dairyFileTransferId}/generate-url")]
        Task<RestResult<FileDownloadTokenDto>> GetFileDownloadToken(ulong dairyId, ulong dairyFileTransferId);

        /// <summary>
        /// This is the admin form of GetFileUploadUrlAsync: same route and verb, but it sends a
        /// FileToUploadAdminDto instead of a FileToUploadDto.
        /// </summary>
        [Post("/dairies/{dairyId}/{route}/upload-url-intent")]
        Task<RestResult<UploadDto>> GetFileUploadUrlAsAdminAsync(ulong dairyId,
            FileToUploadAdminDto fileToUploadDto);
    }
}
