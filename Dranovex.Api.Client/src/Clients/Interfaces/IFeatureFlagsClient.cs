/*
 * Refit contract for feature flags: a list of dairy flag names not scoped to any dairy, the
 * features enabled on one dairy, and saving a dairy's flags. Both reads return collections of
 * plain strings, and the save PUTs a FeatureFlagsDto as JSON.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IFeatureFlagsClient
    {
        [Get("/dairies/featureflags")]
        Task<RestResult<CollectionDto<string>>> GetDairyFeatureFlagsAsync();

        [Get("/dairies/{dairyId}/features")]
        Task<RestResult<CollectionDto<string>>> GetDairyFeaturesAsync(ulong dairyId);

        [Put("/dairies/{dairyId}/features")]
        Task<RestResult<bool>> SaveDairyFeatureFlagsAsync(ulong dairyId, [Body] FeatureFlagsDto featureFlags);
    }
}
