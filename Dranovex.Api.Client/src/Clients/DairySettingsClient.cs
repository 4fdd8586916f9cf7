/*
 * Reads and writes per-dairy settings through the REST client, choosing each setting's endpoint
 * from the requested type: both methods look up typeof(T) in a fixed map and send a GET or PUT to
 * dairies/{dairyId}/settings/{name}.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops.DairySetting;

namespace Dranovex.Api.Client.Clients
{
    public class DairySettingsClient : IDairySettingsClient
    {
        /// <summary>
        /// The base API URI used by this client.
        /// </summary>
        private const string BaseUri = "dairies";

        private readonly IRestClient _restClient;
        /// <summary>
        /// Keys are exact types, so a subclass of a mapped type finds no entry, and a new setting
        /// type needs an entry here before GetAsync or SetAsync can use it.
        /// </summary>
        private readonly Dictionary<Type, string> _endpointNamesMap = new Dictionary<Type, string>
        {
            { typeof(HerdHealthSummary), "herdHealthSummary" },
            { typeof(BenchmarkSettings), "benchmark" }          
        };

        public DairySettingsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// Gets the requested dairy setting value wrapper
        /// </summary>
        public async Task<RestResult<T>> GetAsync<T>(ulong dairyId) where T: IDairySettingValue
        {
            // Example: GetAsync<BenchmarkSettings>(7) requests dairies/7/settings/benchmark, while
            // a T absent from the map makes the indexer throw KeyNotFoundException before any
            // request is sent.
            return await _restClient.GetAsync<T>($"{BaseUri}/{dairyId}/settings/{_endpointNamesMap[typeof(T)]}");
        }

        /// <summary>
        /// Sets the requested dairy setting value.
        /// </summary>
        public async Task<RestResult<T>> SetAsync<T>(ulong dairyId, T dairySettingValue) where T: IDairySettingValue
        {
            return await _restClient.PutAsync<T>($"{BaseUri}/{dairyId}/settings/{_endpointNamesMap[typeof(T)]}", dairySettingValue);
        }
    }
}
