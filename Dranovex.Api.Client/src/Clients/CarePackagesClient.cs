/*
 * Fetches care packages for a dairy or herd as streams, and reads their file metadata, through the
 * injected IRestClient. The herd download methods pass an IProgress<long> through so callers can
 * report bytes received. Metadata comes two ways: a GET that returns a FileMetadataDto body, or a
 * HEAD request whose response headers are parsed into a new FileMetadataDto.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;

namespace Dranovex.Api.Client.Clients
{
    public class CarePackagesClient : ICarePackagesClient
    {
        private readonly IRestClient _restClient;

        public CarePackagesClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<Stream>> GetDairyCarePackageAsync(ulong dairyId)
        {
            var dairyCarePackage =
                await _restClient.GetAsync<Stream>($"dairies/{dairyId}/carePackage");

            return dairyCarePackage;
        }

        /// <summary>
        /// Dairy packages live under "dairies/{id}" and herd packages under "herd/{id}"; both route
        /// families take the dairy id.
        /// </summary>
        public async Task<RestResult<Stream>> GetHerdCarePackageAsync
            (ulong dairyId, IProgress<long> progressInBytes)
        {
            var herdCarePackage =
                await _restClient.GetAsync<Stream>($"herd/{dairyId}/carePackage", progressInBytes);

            return herdCarePackage;
        }

        public async Task<RestResult<FileMetadataDto>> GetHerdCarePackageMetadataAsync(ulong dairyId)
        {
            var carePackageMetadata = await _restClient.GetAsync<FileMetadataDto>($"herd/{dairyId}/carePackage/metadata");

            return carePackageMetadata;
        }

        public async Task<RestResult<FileMetadataDto>> GetHerdCarePackageMetadataByHEADAsync(ulong dairyId)
        {
            /* The request header information will differ from the actual info requested here
             * https://stackoverflow.com/questions/8135217/head-request-rejected-in-net-platform
             * This is by design
            */
            var restResult = await _restClient.HeadAsync<string>($"herd/{dairyId}/carePackage");

            // On failure the status code, error value and headers are carried over unchanged, so
            // callers can see why the HEAD request failed.
            if (!restResult.IsSuccessResult)
            {
                return new RestResult<FileMetadataDto>(restResult.HttpStatusCode, restResult.ErrorValue,
                    restResult.Headers);
            }

            var fileMetaData = new FileMetadataDto();

            // Only the first value of each header is kept. A header the server omits leaves the
            // matching FileMetadataDto property at its default.
            var tupleList =
                restResult.Headers.Select(h => (h.Key, h.Value.FirstOrDefault()));

            foreach (var tuple in tupleList)
            {
                (string key, string value) = tuple;

                // Header names are compared case-insensitively, as HTTP header names are; any
                // other header matches no case and is ignored.
                switch (key)
                {
                    case string k when k.Equals("ETag", StringComparison.InvariantCultureIgnoreCase):
                        fileMetaData.ETag = value;
                        break;

                    case string k when k.Equals("Content-Length", StringComparison.InvariantCultureIgnoreCase):
                        // A Content-Length of "1048576" becomes 1048576. long.Parse throws
                        // FormatException for a non-numeric value.
                        fileMetaData.SizeInBytes = value != null ? long.Parse(value) : 0;
                        break;

                    case string k when k.Equals("Last-Modified", StringComparison.InvariantCultureIgnoreCase):
                        // Parsing with the invariant culture lets the English day and month names
                        // of an HTTP date parse whatever the machine culture is.
                        fileMetaData.LastModified = value != null ? DateTimeOffset.Parse(value, CultureInfo.InvariantCulture) : DateTimeOffset.MinValue;
                        break;
                }
            }

            // The success result is built from the status code and metadata only, so the response
            // headers are not passed on.
            return new RestResult<FileMetadataDto>(restResult.HttpStatusCode, fileMetaData);
        }

        /// <summary>
        /// Same download as GetHerdCarePackageAsync, but on the "onDemand" sub-route, with progress
        /// passed through.
        /// </summary>
        public async Task<RestResult<Stream>> GetHerdCarePackageOnDemandAsync(ulong dairyId, IProgress<long> progressInBytes)
        {
            var herdCarePackage =
                await _restClient.GetAsync<Stream>($"herd/{dairyId}/carePackage/onDemand", progressInBytes);

            return herdCarePackage;
        }
    }
}
