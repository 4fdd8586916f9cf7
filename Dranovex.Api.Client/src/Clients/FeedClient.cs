using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models.Feed;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients
{
    /// <summary>
    ///     Provides a client for accessing api/feed endpoints.
    /// </summary>
    public class FeedClient : BaseOverviewClient, IFeedClient
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="FeedClient" /> class.
        ///     Sets the base uri to "feed".
        /// </summary>
        /// <param name="restClient">The rest client to use when making requests to endpoints.</param>
        public FeedClient(IRestClient restClient)
            : base(restClient, "feed")
        {
        }

        /// <summary>
        ///     Gets the dairy feed overview for a given dairy .
        /// </summary>
        /// <param name="dairyId">The dairy identifier to retrieve overview for.</param>
        /// <returns>The REST result of the http query executed.</returns>
        public async Task<RestResult<DashboardOverviewDto>> GetFeedOverviewAsync(ulong dairyId)
        {
            // The dairy id is placed after the "feed" base uri, e.g. dairy 7 requests
            // "feed/7/overview".
            return await _restClient.GetAsync<DashboardOverviewDto>($"{_baseUri}/{dairyId}/overview");
        }

        /// <summary>
        ///     Score a bunk for a given feed pen.
        /// </summary>
        /// <param name="dairyId">The dairy unique identifier for which the feed pen belongs.</param>
        /// <param name="feedPenId">The feed pen unique identifier for the bunk to be scored.</param>
        /// <param name="bunkScoreAttributes">The attributes associated with the bunk score.</param>
        /// <returns>The rest result returned from the api.</returns>
        public async Task<RestResult<BunkScoreDto>> ScoreBunkAsync(
            ulong dairyId, ulong feedPenId, BunkScoreAttributesDto bunkScoreAttributes)
        {
            // The feed pen id is a path segment, so the bunk score attributes travel only in the
            // request body.
            return await _restClient.PostAsync<BunkScoreDto>(
                $"{_baseUri}/{dairyId}/bunkScores/{feedPenId}",
                bunkScoreAttributes);
        }

        /// <summary>
        ///     Creates a feed command.
        /// </summary>
        /// <param name="dairyId">Dairy id that the command belongs to.</param>
        /// <param name="createFeedCommandDto">The create feed command attributes.</param>
        /// <returns>The result of the query.</returns>
        public async Task<RestResult<bool>> CreateFeedCommandAsync(ulong dairyId, CreateFeedCommandDto createFeedCommandDto)
        {
            // The response body is typed as the command dto, but only success or failure is kept
            // by the conversion below.
            var result = await _restClient
                .PostAsync<CreateFeedCommandDto>($"{_baseUri}/{dairyId}/command", createFeedCommandDto);
            // Collapses the typed result into a boolean result, discarding any body the service
            // echoed back.
            return result.ToBooleanRestResult();
        }
    }
}
