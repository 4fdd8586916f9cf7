/*
 * Declares the entry point to local herd storage: the Herd property plus four async reload or
 * refresh calls, each taking a user, a dairy summary and a callback that reports progress as a
 * whole-number percentage.
 */
using System;
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Domain.LocalStorage
{
    public interface ILocalStorage
    {
        IHerdStorage Herd { get; }
        Task<bool> ReloadDairyAsync(User user, DairySummary dairyId, Action<int> progressInPercentage, bool tryGetNewData = false);
        Task<bool> RefreshDairyAsync(User user, DairySummary dairyId, Action<int> progressInPercentage, bool tryGetNewData = false);
        Task<bool> ReloadDairyOnDemandAsync(User user, DairySummary dairyId, Action<int> progressInPercentage, bool tryGetNewData);
        Task<bool> RefreshDairyOnDemandAsync(User user, DairySummary dairyId, Action<int> progressInPercentage);
    }
}
