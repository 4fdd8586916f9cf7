using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Feed;

namespace Dranovex.Api.Client.Clients
{
    /// <summary>
    ///     Client for Feed pens endpoint.
    /// </summary>
    public class FeedPenClient : IFeedPensClient
    {
        /// <summary>
        /// Routes are built as "dairies/{dairyId}/feedPens".
        /// </summary>
        private const string BaseUri = "dairies";

        /// <summary>
        /// Shared rest client passed in by the caller; this class does not create or dispose it.
        /// </summary>
        private readonly IRestClient _restClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="FeedPenClient" /> class,
        /// ready for accessing the Feed Pen rest api.
        /// </summary>
        /// <param name="restClient">The rest client to use.</param>
        public FeedPenClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// Gets feed pens for the specified dairy.
        /// </summary>
        /// <param name="dairyId">The dairy id.</param>
        /// <param name="isEnabledForFeeding">Indicates whether to include only pens that are enabled for feeding. If null all pens are returned.</param>
        /// <param name="includePenDailyHistory">if set to <c>true</c> includes the feed pen daily history.</param>
        /// <param name="daysOfPenDailyHistoryToInclude">The number of days of feed pen history to include, ignored if <paramref name="includePenDailyHistory"/> is false.</param>
        /// <returns>The collection of feed pens.</returns>
        public async Task<RestResult<CollectionDto<FeedPenDto>>> GetAsync(
            ulong dairyId, bool? isEnabledForFeeding = null, bool? includePenDailyHistory = null, int? daysOfPenDailyHistoryToInclude = null)
        {
            // Null arguments stay null in the query dto, so how an unset filter appears in the
            // query string is decided by AsQueryString, not here.
            var query = new FeedPenQueryDto
            {
                IsEnabledForFeeding = isEnabledForFeeding,
                IncludePenDailyHistory = includePenDailyHistory,
                PenDailyHistoryNumberOfDays = daysOfPenDailyHistoryToInclude
            }.AsQueryString();

            // The "?" is always appended, even when the query string comes back empty.
            return await _restClient.GetAsync<CollectionDto<FeedPenDto>>($"{BaseUri}/{dairyId}/feedPens?{query}");
        }
    }
}
