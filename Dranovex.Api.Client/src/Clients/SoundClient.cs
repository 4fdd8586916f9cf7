/*
 * Manages the sound files in a dairy's configuration: upload, delete, download and rename, all
 * under dairies/{dairyId}/config/sounds through the shared IRestClient.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Client.Clients.Interfaces;

namespace Dranovex.Api.Client.Clients
{
    public class SoundClient : ISoundClient
    {
        private const string BaseUri = "dairies";
        private readonly IRestClient _restClient;

        public SoundClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<bool>> UploadSoundsAsync(ulong dairyId, List<UploadFile> sounds)
        {
            // All files in the list go in one PostFilesAsync call, with Sounds passed as its third
            // argument, and only success or failure is returned.
            return (await _restClient.PostFilesAsync<string>($"{BaseUri}/{dairyId}/config/sounds", sounds, "Sounds")).ToBooleanRestResult();
        }

        /// <summary>
        /// The file name is placed into the path as given, in the same way download builds its
        /// route.
        /// </summary>
        public async Task<RestResult<bool>> DeleteSoundAsync(ulong dairyId, string fileName) => (await _restClient.DeleteAsync<string>($"{BaseUri}/{dairyId}/config/sounds/{fileName}")).ToBooleanRestResult();

        public async Task<RestResult<Stream>> DownloadSoundAsync(ulong dairyId, string fileName) => await _restClient.GetAsync<Stream>($"{BaseUri}/{dairyId}/config/sounds/{fileName}");

        /// <summary>
        /// The path has no file name, so the rename details travel only in the dto body.
        /// </summary>
        public async Task<RestResult<bool>> RenameSoundAsync(ulong dairyId, SoundRenameDto soundRenameDto) => (await _restClient.PutAsync<string>($"{BaseUri}/{dairyId}/config/sounds", soundRenameDto)).ToBooleanRestResult();
    }
}
