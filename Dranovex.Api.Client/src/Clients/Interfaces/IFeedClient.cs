/*
 * Refit contract for feed: two dashboard reads for a dairy, scoring a feed pen's bunk from given
 * attributes, and creating a feed command. The bunk score and feed command calls send their DTOs
 * as JSON bodies.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Feed;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IFeedClient
    {
        [Get("/Dairies/{dairyId}/Dashboards/FeedHerd")]
        Task<RestResult<DashboardOverviewDto>> GetFeedOverviewAsync(ulong dairyId);        

        [Get("/dairies/{dairyId}/dashboards/feedsystem")]
        Task<RestResult<HydratedDashboardDefinitionDto>> GetHydratedOverviewAsync(ulong dairyId);

        /// <summary>
        /// The attributes are POSTed as JSON under the pen's bunkscore/reference path, and a
        /// BunkScoreDto comes back.
        /// </summary>
        [Post("/dairies/{dairyId}/feedpens/{feedPenId}/bunkscore/reference")]
        Task<RestResult<BunkScoreDto>> ScoreBunkAsync(ulong dairyId, ulong feedPenId, [Body] BunkScoreAttributesDto bunkScoreAttributes);

        [Post("/dairies/{dairyId}/feedCommands")]
        Task<RestResult<bool>> CreateFeedCommandAsync(ulong dairyId, [Body] CreateFeedCommandDto createFeedCommandDto);
    }
}
