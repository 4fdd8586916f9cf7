/*
 * Generic Refit contract that reads and writes one dairy setting, with the last route segment
 * written in terms of the setting type T, which must implement IDairySettingValue.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Models.Ops.DairySetting;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IDairySettingsClient
    {
        [Get("/dairies/{dairyId}/settings/{typeof(T).Name}")]
        Task<RestResult<T>> GetAsync<T>(ulong dairyId) where T : IDairySettingValue;

        /// <summary>
        /// The value goes out as a JSON body and comes back as the same type T.
        /// </summary>
        [Post("/dairies/{dairyId}/settings/{typeof(T).Name}")]
        Task<RestResult<T>> SetAsync<T>(ulong dairyId, [Body] T dairySettingValue) where T : IDairySettingValue;
    }
}
