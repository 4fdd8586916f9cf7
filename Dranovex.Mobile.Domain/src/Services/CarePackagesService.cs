/*
 * Keeps one herd care package per dairy on the phone and refreshes it from the server. When
 * online, the server's package metadata is fetched and its ETag compared with the one saved on the
 * dairy. A differing or missing ETag, a missing zip, or an on-demand request starts a download. A
 * successful download replaces the dairy's folder, and the new metadata is saved on the dairy in
 * the user's local dairy list. The caller always gets a package over the folder, flagged when this
 * call refreshed it.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Dranovex.Api.Client;
using Dranovex.Api.Client.Result;
using Dranovex.Mobile.Data.Context;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Domain.Mapper;
using Dranovex.Mobile.Domain.Services.RequestHandler;

namespace Dranovex.Mobile.Domain.Services
{
    /// <summary>
    /// Downloads a dairy's herd care package when the server holds a newer one than the phone, keeps
    /// it as Compressed.zip in the dairy's package folder, and opens it from there.
    /// </summary>
    public class CarePackagesService : ServiceBase, ICarePackagesService
    {
        private readonly IMorpheusApiClient _morpheusApiClient;
        private readonly LocalDbContext _dbContext;

        public CarePackagesService(IMorpheusApiClient morpheusApiClient,
                                   LocalDbContext dbContext,
                                   MorpheusAuthenticationHelper morpheusAuthenticationHelper,
                                   IRequestHandler validator) : base(morpheusAuthenticationHelper, validator)
        {
            _morpheusApiClient = morpheusApiClient;
            _dbContext = dbContext;
        }

        /// <summary>
        /// The two public getters differ only in the onDemand flag, which picks the endpoint and
        /// forces a download when online.
        /// </summary>
        public Task<HerdCarePackage> GetHerdCarePackageAsync(User user, DairySummary dairy, bool online, Action<int> progressInPercentage)
            => GetPackageAsync(user, dairy, online, false, progressInPercentage);

        public Task<HerdCarePackage> GetHerdCarePackageOnDemandAsync(User user, DairySummary dairy, bool online, Action<int> progressInPercentage)
            => GetPackageAsync(user, dairy, online, true, progressInPercentage);

        /// <summary>
        /// Removes the dairy's whole package folder with its contents and skips a missing folder;
        /// the work is done before the task is returned.
        /// </summary>
        public Task DeletePackagesAsync(ulong userId, ulong dairyId)
        {
            var path = GetPathToPackage(dairyId);
            if (Directory.Exists(path))
                Directory.Delete(path, true);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Each dairy gets its own folder under local application data, so dairy 42 maps to
        /// CarePackages/42 there.
        /// </summary>
        public string GetPathToPackage(ulong dairyId)
            => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CarePackages", dairyId.ToString());

        /// <summary>
        /// Offline, or when the server's package is the one already kept, the kept package is
        /// opened; an on-demand package is always downloaded when online. With no package kept and
        /// none downloaded, opening it throws.
        /// </summary>
        private async Task<HerdCarePackage> GetPackageAsync(User user, DairySummary dairy, bool online, bool onDemand, Action<int> progressInPercentage)
        {
            var path = GetPathToPackage(dairy.Id);
            var zip = Path.Combine(path, HerdCarePackage.Files.CompressedPackage);
            var updated = false;

            if (online)
            {
                var metadata = (await CallApi(() => _morpheusApiClient.CarePackages.GetHerdCarePackageMetadataAsync(dairy.Id)))?.SuccessValue?.ToFileMetadata();
                if (onDemand || !File.Exists(zip) || metadata == null || metadata.ETag != dairy.HerdPackageMetadata?.ETag)
                {
                    var size = metadata?.SizeInBytes ?? 0;
                    // Progress is scaled to a percent of the expected size: 500,000 of 2,000,000
                    // bytes reports 25, and reports are capped at 100. With no known size every
                    // report is 0.
                    var progress = new Progress<long>(bytes => progressInPercentage?.Invoke(size > 0 ? (int)Math.Min(100, bytes * 100 / size) : 0));
                    Func<Task<RestResult<Stream>>> download = () => onDemand
                        ? _morpheusApiClient.CarePackages.GetHerdCarePackageOnDemandAsync(dairy.Id, progress)
                        : _morpheusApiClient.CarePackages.GetHerdCarePackageAsync(dairy.Id, progress);
                    var result = await CallApi(download);
                    if (result?.IsSuccessResult == true)
                    {
                        // The old folder is cleared only after a successful download, so a failed
                        // download leaves the kept package in place.
                        await DeletePackagesAsync(user.Id, dairy.Id);
                        Directory.CreateDirectory(path);
                        // The client hands the download back rewound to its start.
                        result.SuccessValue.Position = 0;
                        using (var file = File.Create(zip))
                            await result.SuccessValue.CopyToAsync(file);

                        // Setting the metadata raises PropertyChanged on the dairy, and the upsert
                        // stores its ETag for the next call to compare against.
                        dairy.HerdPackageMetadata = metadata;
                        _dbContext.GetMyDairies(user.Id).Upsert(dairy);
                        updated = true;
                    }
                }
            }

            // Updated is true only when this call wrote a new zip.
            return new HerdCarePackage(path, dairy.Id) { Updated = updated };
        }
    }
}
