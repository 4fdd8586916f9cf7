using Refit;
using System;
using System.IO;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    /// <summary>
    /// Care packages client.
    /// </summary>
    public interface ICarePackagesClient
    {
        /// <summary>
        /// Gets dairy care package data.
        /// </summary>
        /// <param name="dairyId">The id of the dairy</param>
        /// <returns>Care package bytes</returns>
        [Get("/dairies/{dairyId}/carepackages/data")]
        Task<RestResult<Stream>> GetDairyCarePackageAsync(ulong dairyId);

        /// <summary>
        /// Downloads a herd care package, by dairy id and uri.
        /// </summary>
        /// <param name="dairyId">The id of the dairy.</param>
        /// <param name="progressInBytes">The download progress in bytes.</param>
        /// <returns>The rest result of a stream of the file.</returns>
        [Get("/dairies/{dairyId}/carepackages/herd")]
        Task<RestResult<Stream>> GetHerdCarePackageAsync(ulong dairyId, IProgress<long> progressInBytes);

        /// <summary>
        /// Gets care package metadata.
        /// </summary>
        /// <param name="dairyId">The id of the dairy</param>
        /// <returns>Metadata object</returns>
        [Get("/dairies/{dairyId}/carepackages/metadata")]
        Task<RestResult<FileMetadataDto>> GetHerdCarePackageMetadataAsync(ulong dairyId);

        /// <summary>
        /// Gets care package metadata by HEAD.
        /// </summary>
        /// <param name="dairyId">The id of the dairy</param>
        /// <returns>Metadata object</returns>
        [Get("/dairies/{dairyId}/carepackages/herd:metadata")]
        Task<RestResult<FileMetadataDto>> GetHerdCarePackageMetadataByHEADAsync(ulong dairyId);

        /// <summary>
        /// Downloads a herd care package, by dairy id and uri.
        /// </summary>
        /// <param name="dairyId">The id of the dairy.</param>
        /// <param name="progressInBytes">The download progress in bytes.</param>
        /// <returns>The rest result of a stream of the file.</returns>
        [Get("/dairies/{dairyId}/carepackages/herdondemand")]
        Task<RestResult<Stream>> GetHerdCarePackageOnDemandAsync(ulong dairyId, IProgress<long> progressInBytes);
    }
}
