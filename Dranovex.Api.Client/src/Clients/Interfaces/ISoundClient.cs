/*
 * Refit contract for a dairy's sound files: multipart upload of several files in one request,
 * delete, download as a stream, and rename.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface ISoundClient
    {
        [Multipart]
        [Post("/dairies/{dairyId}/sounds")]
        Task<RestResult<bool>> UploadSoundsAsync(ulong dairyId, List<UploadFile> sounds);

        /// <summary>
        /// fileName is not in the route, so it goes in the query string, whereas the download call
        /// puts it in the path.
        /// </summary>
        [Delete("/dairies/{dairyId}/sounds")]
        Task<RestResult<bool>> DeleteSoundAsync(ulong dairyId, string fileName);

        [Get("/dairies/{dairyId}/sounds/{fileName}")]
        Task<RestResult<Stream>> DownloadSoundAsync(ulong dairyId, string fileName);

        [Post("/dairies/{dairyId}/sounds/rename")]
        Task<RestResult<bool>> RenameSoundAsync(ulong dairyId, SoundRenameDto soundRenameDto);
    }
}
