/*
 * Sends cow event data for one dairy to the herd API, with one method per route, through the
 * injected REST client. Every route begins with herd/{dairyId}/cows, and most add the cow id; the
 * last segment picks the event or diagnosis kind, so methods that share a DTO type differ only by
 * that segment. Create calls return the server's DTO, while the correction, delete and update
 * calls return a bool result. Apart from the REST client, the class keeps no state between calls.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Herd.DataEntry;

namespace Dranovex.Api.Client.Clients
{
    public class EventEntryClient : IEventEntryClient
    {
        private readonly IRestClient _restClient;

        public EventEntryClient(IRestClient restClient) => _restClient = restClient;

        /// <summary>
        /// Posts the event data to the cow's sanity route instead of its events route; the DTO and
        /// result types match CreateCowEventAsync, so the same payload can be sent to either.
        /// </summary>
        public async Task<RestResult<EventChangeResultDto>> CheckCowEventAsync(
            ulong dairyId,
            ulong dairyCowId,
            EventChangeDataDto eventChangeDataDto,
            bool skipRequired = false)
        {
            // The flag becomes a query string only when it is true; false leaves the string empty,
            // so no parameter is sent at all. Example: dairy 5, cow 12 and true give
            // herd/5/cows/12/sanity?skipRequired=true, while false gives herd/5/cows/12/sanity.
            var skipRequiredString = skipRequired ? "?skipRequired=true" : string.Empty;
            var route = $"herd/{dairyId}/cows/{dairyCowId}/sanity{skipRequiredString}";

            return await _restClient.PostAsync<EventChangeResultDto>(route, eventChangeDataDto);
        }

        /// <summary>
        /// Posts one event change for one cow to its events collection and returns the server's
        /// EventChangeResultDto.
        /// </summary>
        public async Task<RestResult<EventChangeResultDto>> CreateCowEventAsync(
            ulong dairyId,
            ulong dairyCowId,
            EventChangeDataDto eventChangeDataDto)
            => await _restClient
                .PostAsync<EventChangeResultDto>($"herd/{dairyId}/cows/{dairyCowId}/events", eventChangeDataDto);

        /// <summary>
        /// The route carries only the dairy id, so the cows concerned are not named in the URL; the
        /// whole collection goes as one body, and one EventChangeBatchDto comes back for the batch.
        /// </summary>
        public async Task<RestResult<EventChangeBatchDto>> CreateCowEventBatchAsync(
            ulong dairyId,
            CollectionDto<EventChangeDataDto> eventChangesDataDto)
            => await _restClient.PostAsync<EventChangeBatchDto>($"herd/{dairyId}/cows/events", eventChangesDataDto);

        /// <summary>
        /// A PUT with a null body: the dairy, cow and pen ids in the path are all the request
        /// carries. The bool result is returned directly, without the ToBooleanRestResult step that
        /// the delete and update methods use.
        /// </summary>
        public async Task<RestResult<bool>> CorrectPenAssignmentAsync(ulong dairyId, ulong dairyCowId, ulong penId)
        {
            return await _restClient.PutAsync<bool>($"herd/{dairyId}/cows/{dairyCowId}/move/{penId}", null);
        }

        /// <summary>
        /// From here on, the Add methods post a typed event DTO to
        /// herd/{dairyId}/cows/{dairyCowId}/events/{segment} and return the resulting CowEventDto;
        /// the segment, not the DTO type, picks the event kind.
        /// </summary>
        public async Task<RestResult<CowEventDto>> AddMoveEventAsync(ulong dairyId, ulong dairyCowId, MoveEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/events/move", dto);

        /// <summary>
        /// Shares SoldDiedEventDataDto with AddKillEventAsync; only the route segment, sold here
        /// and died there, separates the two.
        /// </summary>
        public async Task<RestResult<CowEventDto>> AddSellEventAsync(ulong dairyId, ulong dairyCowId, SoldDiedEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/events/sold", dto);

        public async Task<RestResult<CowEventDto>> AddKillEventAsync(ulong dairyId, ulong dairyCowId, SoldDiedEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/events/died", dto);

        /// <summary>
        /// Posts to the xid segment.
        /// </summary>
        public async Task<RestResult<CowEventDto>> AddChangeCowNumberEventAsync(ulong dairyId, ulong dairyCowId, XidEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/events/xid", dto);

        /// <summary>
        /// ProtocolEventDataDto is taken by several methods here and in the diagnosis group, so
        /// passing it to the wrong method still compiles; the method chosen decides the route.
        /// </summary>
        public async Task<RestResult<CowEventDto>> AddDryEventAsync(ulong dairyId, ulong dairyCowId, ProtocolEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/events/dry", dto);

        /// <summary>
        /// StandardEventDataDto is also taken by AddOpenEventAsync; pregnant and open are told
        /// apart only by the segment.
        /// </summary>
        public async Task<RestResult<CowEventDto>> AddPregnancyAsync(ulong dairyId, ulong dairyCowId, StandardEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/events/pregnant", dto);

        public async Task<RestResult<CowEventDto>> AddFreshEventAsync(ulong dairyId, ulong dairyCowId, FreshEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/events/fresh", dto);

        /// <summary>
        /// Posts to the dnb segment.
        /// </summary>
        public async Task<RestResult<CowEventDto>> AddDoNotBreedEventAsync(ulong dairyId, ulong dairyCowId, ProtocolEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/events/dnb", dto);

        public async Task<RestResult<CowEventDto>> AddCheckEventAsync(ulong dairyId, ulong dairyCowId, ProtocolEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/events/check", dto);

        public async Task<RestResult<CowEventDto>> AddAbortEventAsync(ulong dairyId, ulong dairyCowId, AbortEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/events/abort", dto);

        public async Task<RestResult<CowEventDto>> AddRecheckEventAsync(ulong dairyId, ulong dairyCowId, RecheckEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/events/recheck", dto);

        public async Task<RestResult<CowEventDto>> AddBredEventAsync(ulong dairyId, ulong dairyCowId, BredEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/events/bred", dto);

        public async Task<RestResult<CowEventDto>> AddHeatEventAsync(ulong dairyId, ulong dairyCowId, HeatEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/events/heat", dto);

        public async Task<RestResult<CowEventDto>> AddOkEventAsync(ulong dairyId, ulong dairyCowId, OkEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/events/ok", dto);

        public async Task<RestResult<CowEventDto>> AddOpenEventAsync(ulong dairyId, ulong dairyCowId, StandardEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/events/open", dto);

        public async Task<RestResult<CowEventDto>> AddPrevEventAsync(ulong dairyId, ulong dairyCowId, PrevEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/events/prev", dto);

        /// <summary>
        /// Diagnosis methods post under diagnosis/{kind} rather than events/{kind}, but they still
        /// return a CowEventDto.
        /// </summary>
        public async Task<RestResult<CowEventDto>> DiagnoseLameAsync(ulong dairyId, ulong dairyCowId, LameDiagnosisDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/diagnosis/lame", dto);

        public async Task<RestResult<CowEventDto>> DiagnoseMastitisAsync(ulong dairyId, ulong dairyCowId, MastitisDiagnosisDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/diagnosis/mastitis", dto);

        public async Task<RestResult<CowEventDto>> DiagnoseCultureAsync(ulong dairyId, ulong dairyCowId, CultureDiagnosisDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/diagnosis/culture", dto);

        public async Task<RestResult<CowEventDto>> DiagnosePneumoniaAsync(ulong dairyId, ulong dairyCowId, ProtocolEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/diagnosis/pneumonia", dto);

        public async Task<RestResult<CowEventDto>> DiagnoseMetritisAsync(ulong dairyId, ulong dairyCowId, ProtocolEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/diagnosis/metritis", dto);

        /// <summary>
        /// Multi-word segments are written in camel case, as in retainedPlacenta, milkFever and
        /// displacedAbomasum, and are sent exactly as written.
        /// </summary>
        public async Task<RestResult<CowEventDto>> DiagnoseRetainedPlacentaAsync(ulong dairyId, ulong dairyCowId, ProtocolEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/diagnosis/retainedPlacenta", dto);

        public async Task<RestResult<CowEventDto>> DiagnoseKetosisAsync(ulong dairyId, ulong dairyCowId, ProtocolEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/diagnosis/ketosis", dto);

        public async Task<RestResult<CowEventDto>> DiagnoseMilkFeverAsync(ulong dairyId, ulong dairyCowId, ProtocolEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/diagnosis/milkFever", dto);

        public async Task<RestResult<CowEventDto>> DiagnoseDisplacedAbomasumAsync(ulong dairyId, ulong dairyCowId, ProtocolEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/diagnosis/displacedAbomasum", dto);

        /// <summary>
        /// Back under events/, with the segment vaccinate.
        /// </summary>
        public async Task<RestResult<CowEventDto>> AddVaccEventAsync(ulong dairyId, ulong dairyCowId, VaccEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/events/vaccinate", dto);

        /// <summary>
        /// Sends a DELETE for one event by its id. The response body is read as a string and then
        /// reduced by ToBooleanRestResult to a bool result, so callers never see the body.
        /// </summary>
        public async Task<RestResult<bool>> DeleteEventAsync(ulong dairyId, ulong dairyCowId, ulong eventId)
        {
            var response = await _restClient.DeleteAsync<string>($"herd/{dairyId}/cows/{dairyCowId}/events/{eventId}");

            return response.ToBooleanRestResult();
        }

        /// <summary>
        /// Uses PUT on the same path as DeleteEventAsync, with the DTO as the body. The generic
        /// constraint accepts StandardEventDataDto or any subtype and keeps its static type T for
        /// the call.
        /// </summary>
        public async Task<RestResult<bool>> UpdateStandardEventAsync<T>(ulong dairyId, ulong dairyCowId, ulong eventId, T dto) where T : StandardEventDataDto
        {
            var response = await _restClient.PutAsync<string>($"herd/{dairyId}/cows/{dairyCowId}/events/{eventId}", dto);

            return response.ToBooleanRestResult();
        }

        /// <summary>
        /// Diarrhea and other diagnoses follow the same diagnosis/{kind} pattern as the ones above.
        /// </summary>
        public async Task<RestResult<CowEventDto>> DiagnoseDiarrheaAsync(ulong dairyId, ulong dairyCowId, ProtocolEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/diagnosis/diarrhea", dto);

        public async Task<RestResult<CowEventDto>> DiagnoseOtherAsync(ulong dairyId, ulong dairyCowId, ProtocolEventDataDto dto) =>
            await _restClient.PostAsync<CowEventDto>($"herd/{dairyId}/cows/{dairyCowId}/diagnosis/other", dto);
    }
}
