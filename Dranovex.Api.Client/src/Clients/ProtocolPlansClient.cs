/*
 * Queries and changes protocol plans for cows on a dairy. Each method places its ids into a path
 * under herd/{dairyId} and calls the shared IRestClient. Reads use GET, while cancel and
 * reactivate POST a request dto and get a plan back. The segment naming the cow is dairycow,
 * dairyCows or cows depending on the call.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Models;

namespace Dranovex.Api.Client.Clients
{
    public class ProtocolPlansClient : IProtocolPlansClient
    {
        private const string BaseUri = "herd";
        private readonly IRestClient _restClient;

        public ProtocolPlansClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// Selects plans by protocol number and cow; for example, dairy 5, protocol 2 and cow 90
        /// give herd/5/protocols/2/dairycow/90.
        /// </summary>
        public async Task<RestResult<CollectionDto<ProtocolPlanDto>>> GetProtocolPlansAsync(ulong dairyId, ushort protocolNumber, ulong dairyCowId) => await _restClient.GetAsync<CollectionDto<ProtocolPlanDto>>($"{BaseUri}/{dairyId}/protocols/{protocolNumber}/dairycow/{dairyCowId}");

        public async Task<RestResult<CollectionDto<ProtocolPlanDto>>> GetActiveProtocolPlansAsync(ulong dairyId, ulong dairyCowId) => await _restClient.GetAsync<CollectionDto<ProtocolPlanDto>>($"{BaseUri}/{dairyId}/dairyCows/{dairyCowId}/protocols/active");

        /// <summary>
        /// Takes a protocol id rather than a protocol number, and puts the event code in the path:
        /// herd/{dairyId}/protocols/{protocolId}/eventCheck/{eventCode}.
        /// </summary>
        public async Task<RestResult<ProtocolEventCheckResultDto>> CheckEventAsync(ulong dairyId, ulong protocolId, int eventCode) => 
            await _restClient.GetAsync<ProtocolEventCheckResultDto>($"{BaseUri}/{dairyId}/protocols/{protocolId}/eventCheck/{eventCode}");

        /// <summary>
        /// Reads the preview route for a protocol number; the result is a PaginatedResult of
        /// EnrollmentAnimalDto.
        /// </summary>
        public async Task<RestResult<PaginatedResult<EnrollmentAnimalDto>>> ProtocolEnrollmentPreviewAsync(ulong dairyId, int protocolNumber) => await _restClient.GetAsync<PaginatedResult<EnrollmentAnimalDto>>($"{BaseUri}/{dairyId}/protocols/{protocolNumber}/preview");

        public async Task<RestResult<ProtocolPlanDto>> CancelProtocolPlanAsync(ulong dairyId, ulong dairyCowId, ulong protocolPlanId, ProtocolPlanCancellationRequestDto requestDto) =>
            await _restClient.PostAsync<ProtocolPlanDto>($"{BaseUri}/{dairyId}/cows/{dairyCowId}/protocols/{protocolPlanId}/cancel", requestDto);

        /// <summary>
        /// Has the same path shape as cancel but ends in reactivate; the request dto is the POST
        /// body.
        /// </summary>
        public async Task<RestResult<ProtocolPlanDto>> ReactivateProtocolPlanAsync(ulong dairyId, ulong dairyCowId, ulong protocolPlanId, ProtocolPlanReactivationRequestDto requestDto) =>
            await _restClient.PostAsync<ProtocolPlanDto>($"{BaseUri}/{dairyId}/cows/{dairyCowId}/protocols/{protocolPlanId}/reactivate", requestDto);

    }
}
