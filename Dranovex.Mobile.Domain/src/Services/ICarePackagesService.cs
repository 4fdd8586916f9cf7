/*
 * Declares how herd care packages are fetched, deleted for a user and dairy, and located by path
 * for a dairy.
 */
using System;
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.CarePackages;

namespace Dranovex.Mobile.Domain.Services
{
    public interface ICarePackagesService
    {
        Task<HerdCarePackage> GetHerdCarePackageAsync(User user, DairySummary dairy, bool online, Action<int> progressInPercentage);

        /// <summary>
        /// Takes the same parameters as the regular fetch above, under a separate on-demand entry
        /// point.
        /// </summary>
        Task<HerdCarePackage> GetHerdCarePackageOnDemandAsync(User user, DairySummary dairy, bool online, Action<int> progressInPercentage);

        Task DeletePackagesAsync(ulong userId, ulong dairyId);

        string GetPathToPackage(ulong dairyId);
    }
}
