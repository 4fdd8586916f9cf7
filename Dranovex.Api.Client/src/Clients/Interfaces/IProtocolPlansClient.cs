/*
 * Refit contract for a cow's protocol plans: listing all or only active plans, previewing which
 * animals a protocol would enrol, checking an event code against a protocol, and cancelling or
 * reactivating a plan. Every route is scoped by dairyId, and the cancel and reactivate calls also
 * need the cow id and plan id in the path.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IProtocolPlansClient
    {
        /// <summary>
        /// protocolNumber is not in the route template, so Refit sends it as a query string value.
        /// </summary>
        [Get("/dairies/{dairyId}/cows/{dairyCowId}/protocolplans")]
        Task<RestResult<CollectionDto<ProtocolPlanDto>>> GetProtocolPlansAsync(ulong dairyId, ushort protocolNumber,
                    ulong dairyCowId);

        [Get("/dairies/{dairyId}/cows/{dairyCowId}/protocolplans/active")]
        Task<RestResult<CollectionDto<ProtocolPlanDto>>> GetActiveProtocolPlansAsync(ulong dairyId,
            ulong dairyCowId);

        /// <summary>
        /// eventCode also goes in the query string, so this POST carries no request body.
        /// </summary>
        [Post("/dairies/{dairyId}/protocolplans/{protocolId}/checkEvent")]
        Task<RestResult<ProtocolEventCheckResultDto>> CheckEventAsync(ulong dairyId, ulong protocolId, int eventCode);

        [Post("/dairies/{dairyId}/protocolplans/previewenrollment")]
        Task<RestResult<PaginatedResult<EnrollmentAnimalDto>>>
            ProtocolEnrollmentPreviewAsync(ulong dairyId, int protocolNumber);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/protocolplans/{protocolPlanId}/cancel")]
        Task<RestResult<ProtocolPlanDto>> CancelProtocolPlanAsync(ulong dairyId, ulong dairyCowId,
            ulong protocolPlanId, ProtocolPlanCancellationRequestDto requestDto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/protocolplans/{protocolPlanId}/reactivate")]
        Task<RestResult<ProtocolPlanDto>> ReactivateProtocolPlanAsync(ulong dairyId, ulong dairyCowId,
            ulong protocolPlanId, ProtocolPlanReactivationRequestDto requestDto);
    }
}
