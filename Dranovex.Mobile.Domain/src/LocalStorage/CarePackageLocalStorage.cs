/*
 * Keeps the herd storage for the current dairy and reloads it through ICarePackagesService. Each
 * load method disposes the old Herd before replacing it and returns the new storage's Updated flag
 * on success or false on failure. The standard methods fetch online when the dairy has no package
 * metadata or new data is asked for, and they skip loading entirely when there is no metadata and
 * the session token has expired. On a failure without a forced fetch, they clear the metadata of
 * dairies that are not on-demand and delete the stored packages.
 */
using System;
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Extensions;
using Dranovex.Mobile.Domain.Services;

namespace Dranovex.Mobile.Domain.LocalStorage
{
    public class CarePackageLocalStorage : ILocalStorage
    {
        /// <summary>
        /// Both services are supplied by the container when the ILocalStorage singleton is first
        /// built.
        /// </summary>
        private readonly ICarePackagesService _carePackagesService;
        private readonly ISessionManager _sessionManager;

        public CarePackageLocalStorage(ICarePackagesService carePackagesService, ISessionManager sessionManager)
        {
            _carePackagesService = carePackagesService;
            _sessionManager = sessionManager;
        }

        /// <summary>
        /// Set only by the methods below; it is null before the first load and after a refused load
        /// in RefreshDairyAsync or ReloadDairyOnDemandAsync.
        /// </summary>
        public IHerdStorage Herd { get; private set; }

        public async Task<bool> RefreshDairyAsync(User user,
            DairySummary dairy,
            Action<int> progressInPercentage,
            bool tryGetNewData = false)
        {
            // With no metadata, the load would have to go online, and an expired token rules that
            // out here, so the method gives up.
            if (dairy.HerdPackageMetadata == null && _sessionManager.IsTokenExpired())
            {
                Herd?.Dispose();
                Herd = null;
                return false;
            }

            Herd?.Dispose();

            try
            {
                // For example, metadata present with tryGetNewData false gives false, so the load
                // runs with isOnline false; no metadata or a forced fetch gives true.
                var isOnline = dairy.HerdPackageMetadata == null || tryGetNewData;
                Herd = await _carePackagesService.GetHerdCarePackageAsync(
                                                     user,
                                                     dairy,
                                                     isOnline,
                                                     progressInPercentage);
                return Herd.Updated;
            }
            catch (Exception)
            {
                // A failed forced fetch keeps the existing package and metadata, while any other
                // failure discards them before the offline retry.
                if (!tryGetNewData)
                {
                    if (!dairy.IsOnDemandCP)
                    {
                        dairy.HerdPackageMetadata = null;
                    }

                    await _carePackagesService.DeletePackagesAsync(user.Id, dairy.Id);
                }

                // Falls back to an offline load and reports false even when it succeeds; if this
                // load also throws, the exception reaches the caller.
                Herd = await _carePackagesService.GetHerdCarePackageAsync(user,
                                                                     dairy,
                                                                     false,
                                                                     progressInPercentage);
                return false;
            }
        }

        public async Task<bool> ReloadDairyAsync(User user,
            DairySummary dairy,
            Action<int> progressInPercentage,
            bool tryGetNewData = false)
        {
            if (dairy.HerdPackageMetadata == null && _sessionManager.IsTokenExpired())
            {
                Herd?.Dispose();
                return false;
            }

            Herd?.Dispose();

            try
            {
                var isOnline = dairy.HerdPackageMetadata == null || tryGetNewData;
                Herd = await _carePackagesService.GetHerdCarePackageAsync(
                                                     user,
                                                     dairy,
                                                     isOnline,
                                                     progressInPercentage);
                return Herd.Updated;
            }
            catch (Exception)
            {
                if (!tryGetNewData)
                {
                    if (!dairy.IsOnDemandCP)
                    {
                        dairy.HerdPackageMetadata = null;
                    }

                    await _carePackagesService.DeletePackagesAsync(user.Id, dairy.Id);
                }

                // Unlike RefreshDairyAsync, no offline retry is made after a failure.
                return false;
            }
        }

        /// <summary>
        /// Always calls GetHerdCarePackageOnDemandAsync with isOnline true, with no token or
        /// metadata check first.
        /// </summary>
        public async Task<bool> RefreshDairyOnDemandAsync(User user,
            DairySummary dairy,
            Action<int> progressInPercentage)
        {
            try
            {
                Herd?.Dispose();
                Herd = await _carePackagesService.GetHerdCarePackageOnDemandAsync(user,
                                                                                  dairy,
                                                                                  true,
                                                                                  progressInPercentage);
                return Herd.Updated;
            }
            catch (Exception)
            {
                // On failure, falls back to the regular package loaded offline, without clearing
                // metadata or deleting packages.
                Herd = await _carePackagesService.GetHerdCarePackageAsync(user,
                                                                     dairy,
                                                                     false,
                                                                     progressInPercentage);
                return false;
            }
        }

        public async Task<bool> ReloadDairyOnDemandAsync(User user,
            DairySummary dairy,
            Action<int> progressInPercentage,
            bool tryGetNewData)
        {
            if (dairy.HerdPackageMetadata == null && _sessionManager.IsTokenExpired())
            {
                Herd?.Dispose();
                Herd = null;
                return false;
            }

            Herd?.Dispose();

            try
            {
                // Uses the same online rule as ReloadDairyAsync, but goes through the on-demand
                // load.
                var isOnline = dairy.HerdPackageMetadata == null || tryGetNewData;
                Herd = await _carePackagesService.GetHerdCarePackageOnDemandAsync(user,
                                                                                  dairy,
                                                                                  isOnline,
                                                                                  progressInPercentage);
                return Herd.Updated;
            }
            catch (Exception)
            {
                if (!tryGetNewData)
                {
                    if (!dairy.IsOnDemandCP)
                    {
                        dairy.HerdPackageMetadata = null;
                    }

                    await _carePackagesService.DeletePackagesAsync(user.Id, dairy.Id);
                }

                return false;
            }
        }
    }
}
