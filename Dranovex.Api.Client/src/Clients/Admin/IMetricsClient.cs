using Refit;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Client.Clients.Admin
{
    /// <summary>
    /// Client for retrieving metrics from DRANOVEX.
    /// </summary>
    public interface IMetricsClient
    {
        /// <summary>
        /// Gets all system metrics from the system
        /// </summary>
        [Get("/metrics/systemoverview")]
        Task<RestResult<SystemOverviewDto>> GetSystemOverviewAsync();
    }
}
