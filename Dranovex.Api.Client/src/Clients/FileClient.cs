using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Models;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Models.Ops;
using Dranovex.Models.Reporting;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Client.Clients
{
    /// <summary>
    /// File client.
    /// </summary>
    public class FileClient : IFileClient
    {
        /// <summary>
        /// Most routes start with "dairies"; the token download and admin upload routes build their
        /// own prefix instead.
        /// </summary>
        private const string BaseUri = "dairies";

        private readonly IRestClient _restClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileClient" /> class.
        /// </summary>
        /// <param name="restClient">The rest client to use for this client.</param>
        public FileClient(IRestClient restClient)
        {
            // The rest client is shared by every method and is not disposed here.
            _restClient = restClient;
        }

        /// <summary>
        /// Gets dairy file download.
        /// </summary>
        /// <param name="dairyId">The dairy id.</param>
        /// <param name="dairyFileTransferId">The dairy file transfer id.</param>
        /// <returns>The result.</returns>
        public async Task<RestResult<Stream>> GetDairyFileDownloadAsync(ulong dairyId, ulong dairyFileTransferId)
        {
            // The stream belongs to the caller, who should dispose it after reading.
            return await _restClient.GetAsync<Stream>($"{BaseUri}/{dairyId}/files/{dairyFileTransferId}");
        }

        /// <summary>
        /// Gets the file upload URL.
        /// </summary>
        /// <param name="dairyId">The dairy id.</param>
        /// <param name="fileToUploadDto">The file to upload dto, containing the file information to obtain a new URL for.</param>
        /// <returns>The result of the operation, containing the URL for uploading.</returns>
        public async Task<RestResult<UploadDto>> GetFileUploadUrlAsync(ulong dairyId, FileToUploadDto fileToUploadDto)
        {
            // Only asks for an upload url; the file itself is not sent by this call.
            return await _restClient.PostAsync<UploadDto>($"{BaseUri}/{dairyId}/files/presigned", fileToUploadDto);
        }

        /// <summary>
        /// Gets the available files.
        /// </summary>
        /// <param name="dairyId">The dairy id.</param>
        /// <param name="domainType">Type of the domain.</param>
        /// <param name="queryDto">The query dto.</param>
        /// <param name="sortingDto">Sorting of the list.</param>
        /// <returns>The result.</returns>
        public async Task<RestResult<QueryResultDto<DairyAvailableFileDto>>> GetAvailableFilesAsync(ulong dairyId, DomainType domainType, FileTypeQueryDto queryDto, SortingDto<DairyFileTransferSort> sortingDto)
        {
            // Both dto arguments are dereferenced, so a null query or sorting dto throws before
            // any request is made. The domain type is written into the path by its enum name.
            return await _restClient.GetAsync<QueryResultDto<DairyAvailableFileDto>>($"{BaseUri}/{dairyId}/files/available/{domainType}?{queryDto.AsQueryString()}&{sortingDto.AsQueryString()}");
        }

        /// <summary>
        /// Gets the history.
        /// </summary>
        /// <param name="dairyId">The dairy id.</param>
        /// <param name="dairyFileTransferId">The dairy file transfer id.</param>
        /// <param name="queryDto">The query dto.</param>
        /// <returns>The result.</returns>
        public async Task<RestResult<QueryResultDto<DairyAvailableFileDto>>> GetHistoryAsync(ulong dairyId, ulong dairyFileTransferId, PaginationQueryDto queryDto)
        {
            // Uploads and downloads history share the route shape and differ only in the last
            // segment.
            return await _restClient.GetAsync<QueryResultDto<DairyAvailableFileDto>>($"{BaseUri}/{dairyId}/files/{dairyFileTransferId}/history/uploads?{queryDto.AsQueryString()}");
        }

        /// <summary>
        /// Deletes the file.
        /// </summary>
        /// <param name="dairyId">The dairy id.</param>
        /// <param name="dairyFileTransferId">The dairy file transfer id.</param>
        /// <returns>The result.</returns>
        public async Task<RestResult<bool>> DeleteFileAsync(ulong dairyId, ulong dairyFileTransferId)
        {
            // Any response body is read as a string and thrown away by the boolean conversion
            // below.
            var result = await _restClient.DeleteAsync<string>($"{BaseUri}/{dairyId}/files/{dairyFileTransferId}");
            return result.ToBooleanRestResult();
        }

        /// <summary>
        /// Uploads the dairy file.
        /// </summary>
        /// <param name="dairyId">The dairy id.</param>
        /// <param name="file">The file.</param>
        /// <param name="domainType">Type of the domain.</param>
        /// <param name="title">The title.</param>
        /// <param name="fileDate">The file date.</param>
        /// <returns>The result.</returns>
        public async Task<RestResult<DairyAvailableFileDto>> UploadDairyFileAsync(
            ulong dairyId, UploadFile file, DomainType domainType, string title, DateTimeOffset? fileDate)
        {
            // The domain type is sent by its enum name, not its numeric value.
            var domainTypeParameter = new KeyValuePair<string, string>("DomainType", domainType.ToString());
            var titleParameter = new KeyValuePair<string, string>("Title", title);
            // A null date is sent as a null form value rather than left out; a set date uses the
            // invariant culture formatting, so it does not depend on the current culture.
            var fileDateParam = new KeyValuePair<string, string>("FileDate", (fileDate != null) ? fileDate.Value.ToString(CultureInfo.InvariantCulture) : null);
            // "File" is the form field name that carries the file contents.
            var request = await _restClient.PostFileAsync<DairyAvailableFileDto>($"{BaseUri}/{dairyId}/files", file, "File", domainTypeParameter, titleParameter, fileDateParam);
            return request;
        }

        /// <summary>
        /// Updates the dairy file.
        /// </summary>
        /// <param name="dairyId">The dairy id.</param>
        /// <param name="dairyFileTransferId">The dairy file transfer id.</param>
        /// <param name="file">The file.</param>
        /// <param name="title">The title.</param>
        /// <param name="fileDate">The file date.</param>
        /// <returns>The result.</returns>
        public async Task<RestResult<DairyAvailableFileDto>> UpdateDairyFileAsync(ulong dairyId, ulong dairyFileTransferId, UploadFile file, string title, DateTimeOffset? fileDate)
        {
            // Same null and culture handling of the date as in the upload above.
            var fileDateParam = new KeyValuePair<string, string>("FileDate", (fileDate != null) ? fileDate.Value.ToString(CultureInfo.InvariantCulture) : null);
            var titleParameter = new KeyValuePair<string, string>("Title", title);
            // Unlike the upload, no domain type is sent, and posting to the transfer id replaces
            // the existing file rather than creating a new one.
            var request = await _restClient.PostFileAsync<DairyAvailableFileDto>($"{BaseUri}/{dairyId}/files/{dairyFileTransferId}", file, "File", titleParameter, fileDateParam);
            return request;
        }

        /// <summary>
        /// Updates the dairy file transfer.
        /// </summary>
        /// <param name="dairyId">The dairy id.</param>
        /// <param name="dairyFileTransferId">The dairy file transfer id.</param>
        /// <param name="dairyFileUpdateDto">The dairy file update dto.</param>
        /// <returns>The result.</returns>
        public async Task<RestResult<bool>> UpdateDairyFileTransferAsync(ulong dairyId, ulong dairyFileTransferId, DairyFileTransferUpdateDto dairyFileUpdateDto)
        {
            // The same route as the file update, but sent with PUT and a JSON body, so only the
            // transfer metadata is changed.
            var result = await _restClient.PutAsync<DairyFileTransferUpdateDto>($"{BaseUri}/{dairyId}/files/{dairyFileTransferId}", dairyFileUpdateDto);
            return result.ToBooleanRestResult();
        }

        /// <summary>
        /// Updates the type of the dairy file transfer type.
        /// </summary>
        /// <param name="dairyId">The dairy id.</param>
        /// <param name="dairyFileTransferId">The dairy file transfer id.</param>
        /// <param name="transferType">Type of the transfer.</param>
        /// <returns>The result.</returns>
        public async Task<RestResult<bool>> UpdateDairyFileTransferTypeAsync(ulong dairyId, ulong dairyFileTransferId, TransferType transferType)
        {
            // The new transfer type is carried by the route, written by its enum name, so no body
            // is sent.
            var result = await _restClient.PutAsync<TransferType>($"{BaseUri}/{dairyId}/files/{dairyFileTransferId}/status/{transferType}", null);
            return result.ToBooleanRestResult();
        }

        /// <summary>
        /// Gets the downloads history.
        /// </summary>
        /// <param name="dairyId">The dairy id.</param>
        /// <param name="dairyFileTransferId">The dairy file transfer id.</param>
        /// <param name="queryDto">The query dto.</param>
        /// <returns>The result.</returns>
        public async Task<RestResult<QueryResultDto<DairyAvailableFileDto>>> GetDownloadsHistoryAsync(ulong dairyId, ulong dairyFileTransferId, PaginationQueryDto queryDto)
        {
            return await _restClient.GetAsync<QueryResultDto<DairyAvailableFileDto>>($"{BaseUri}/{dairyId}/files/{dairyFileTransferId}/history/downloads?{queryDto.AsQueryString()}");
        }

        /// <summary>
        /// Gets the create a temporary token including a URL for accessing a file.
        /// </summary>
        /// <param name="dairyId">the dairy id.</param>
        /// <param name="dairyFileTransferId">The dairy file transfer id.</param>
        /// <returns>The result.</returns>
        public async Task<RestResult<FileDownloadTokenDto>> GetFileDownloadToken(ulong dairyId, ulong dairyFileTransferId)
        {
            return await _restClient.GetAsync<FileDownloadTokenDto>($"{BaseUri}/{dairyId}/files/{dairyFileTransferId}/token");
        }

        /// <summary>
        /// Gets the dairy file download endpoint.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="attachment">Indicates whether the file should be attached to the response.</param>
        /// <returns>The the stream.</returns>
        public async Task<RestResult<Stream>> GetDairyFileDownloadAsync(Guid token, bool? attachment = null)
        {
            // The attachment parameter is left out when null, and a set value is written as "True"
            // or "False".
            var attachmentParameter = attachment.HasValue ? $"?attachment={attachment.Value}" : string.Empty;
            // Uses the token alone, with no dairy prefix, so the token is what identifies the
            // file.
            return await _restClient.GetAsync<Stream>($"files/{token}{attachmentParameter}");
        }

        /// <summary>
        /// Gets the file upload URL as an administrator.
        /// </summary>
        /// <param name="dairyId">The dairy id.</param>
        /// <param name="fileToUploadDto">The file to upload DTO.</param>
        /// <returns>The result.</returns>
        public async Task<RestResult<UploadDto>> GetFileUploadUrlAsAdminAsync(ulong dairyId, FileToUploadAdminDto fileToUploadDto)
        {
            // The same presigned request as above, under the "admin/" prefix with the admin dto.
            return await _restClient.PostAsync<UploadDto>($"admin/{BaseUri}/{dairyId}/files/presigned", fileToUploadDto);
        }
    }
}
