/*
 * Reads three global lists from the REST API: time zones, system messages and test-day sources.
 * None of the calls takes a parameter, so each one sends a GET to a fixed relative path starting
 * with "system/". Each returns the RestResult from the injected IRestClient unchanged.
 */
#region Using Directives

using System.Threading.Tasks;

using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.System;

#endregion

namespace Dranovex.Api.Client.Clients
{
    public class SystemClient : ISystemClient
    {
        private const string BaseUri = "system";
        private readonly IRestClient _restClient;

        /// <summary>
        /// Holds the client used by all three reads; there is no other state.
        /// </summary>
        public SystemClient(IRestClient restClient)
        {
            _restClient = restClient;
        }
     
        public async Task<RestResult<CollectionDto<TimeZoneDto>>> GetTimeZonesAsync()
        {
            // The route string is written out in full rather than built from BaseUri.
            return await _restClient.GetAsync<CollectionDto<TimeZoneDto>>("system/timezones");
        }

        public async Task<RestResult<CollectionDto<SystemMessageDto>>> GetSystemMessagesAsync()
        {
            return await _restClient.GetAsync<CollectionDto<SystemMessageDto>>("system/messages");
        }

        public async Task<RestResult<CollectionDto<TestDaySourceDto>>> GetTestDaySourcesAsync()
        {
            // Test-day sources are a system-wide list, unlike the dairy-scoped test-day data read
            // by TestDaysClient.
            return await _restClient.GetAsync<CollectionDto<TestDaySourceDto>>("system/testdaySources");
        }
    }
}
