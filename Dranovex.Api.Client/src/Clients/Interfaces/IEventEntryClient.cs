/*
 * Refit contract for recording cow events. It checks or creates a generic event change, batches
 * changes across a dairy, corrects a pen assignment, and has one endpoint per event or diagnosis
 * type, plus delete and update of recorded events. The generic event-change calls use JSON. The
 * per-type calls post their DTO as a form-urlencoded body and return the resulting CowEventDto.
 * Every cow route takes dairyId and dairyCowId from the parameters of the same names.
 */
using Newtonsoft.Json;
using Refit;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Herd.DataEntry;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IEventEntryClient
    {
        /// <summary>
        /// Check and create share this path and differ by verb. Here the event DTO is flattened
        /// into query-string pairs instead of a body, and skipRequired (default false) goes as one
        /// more query value.
        /// </summary>
        [Get("/dairies/{dairyId}/cows/{dairyCowId}/eventChange")]
        Task<RestResult<EventChangeResultDto>> CheckCowEventAsync(
            ulong dairyId,
            ulong dairyCowId,
            [Query(CollectionFormat.Multi)] EventChangeDataDto eventChangeDataDto,
            [Query(CollectionFormat.Multi)] bool skipRequired = false);

        /// <summary>
        /// Sends the same event DTO as the check call, now as a JSON body, and returns the same
        /// result type.
        /// </summary>
        [Post("/dairies/{dairyId}/cows/{dairyCowId}/eventChange")]
        Task<RestResult<EventChangeResultDto>> CreateCowEventAsync(
            ulong dairyId,
            ulong dairyCowId,
            [Body] EventChangeDataDto eventChangeDataDto);

        /// <summary>
        /// The path names no cow. The body is a CollectionDto of the same event-change DTO used by
        /// the single-cow calls, and the result is a batch DTO.
        /// </summary>
        [Post("/dairies/{dairyId}/batcheventchange")]
        Task<RestResult<EventChangeBatchDto>> CreateCowEventBatchAsync(
            ulong dairyId,
            [Body] CollectionDto<EventChangeDataDto> eventChangesDataDto);

        /// <summary>
        /// All three ids travel in the path and there is no body; the result is only a bool.
        /// </summary>
        [Put("/dairies/{dairyId}/cows/{dairyCowId}/pen/{penId}")]
        Task<RestResult<bool>> CorrectPenAssignmentAsync(
            ulong dairyId,
            ulong dairyCowId,
            ulong penId);

        /// <summary>
        /// From here the per-type calls share one shape: a POST to a path word naming the event,
        /// with BodySerializationMethod.UrlEncoded, so Refit sends the DTO's properties as form
        /// fields rather than JSON.
        /// </summary>
        [Post("/dairies/{dairyId}/cows/{dairyCowId}/move")]
        Task<RestResult<CowEventDto>> AddMoveEventAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] MoveEventDataDto dto);

        /// <summary>
        /// Sell and kill share SoldDiedEventDataDto and differ only in the path word.
        /// </summary>
        [Post("/dairies/{dairyId}/cows/{dairyCowId}/sell")]
        Task<RestResult<CowEventDto>> AddSellEventAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] SoldDiedEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/kill")]
        Task<RestResult<CowEventDto>> AddKillEventAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] SoldDiedEventDataDto dto);

        /// <summary>
        /// The cow number change carries its data in XidEventDataDto.
        /// </summary>
        [Post("/dairies/{dairyId}/cows/{dairyCowId}/changecownumber")]
        Task<RestResult<CowEventDto>> AddChangeCowNumberEventAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] XidEventDataDto dto);

        /// <summary>
        /// Dry, do-not-breed, check and most diagnoses reuse ProtocolEventDataDto, so for those the
        /// path word alone tells the server which event is recorded.
        /// </summary>
        [Post("/dairies/{dairyId}/cows/{dairyCowId}/dry")]
        Task<RestResult<CowEventDto>> AddDryEventAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] ProtocolEventDataDto dto);

        /// <summary>
        /// Pregnancy and open both take the plain StandardEventDataDto.
        /// </summary>
        [Post("/dairies/{dairyId}/cows/{dairyCowId}/pregnancy")]
        Task<RestResult<CowEventDto>> AddPregnancyAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] StandardEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/fresh")]
        Task<RestResult<CowEventDto>> AddFreshEventAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] FreshEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/donotbreed")]
        Task<RestResult<CowEventDto>> AddDoNotBreedEventAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] ProtocolEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/check")]
        Task<RestResult<CowEventDto>> AddCheckEventAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] ProtocolEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/abort")]
        Task<RestResult<CowEventDto>> AddAbortEventAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] AbortEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/bred")]
        Task<RestResult<CowEventDto>> AddBredEventAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] BredEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/recheck")]
        Task<RestResult<CowEventDto>> AddRecheckEventAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] RecheckEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/heat")]
        Task<RestResult<CowEventDto>> AddHeatEventAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] HeatEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/ok")]
        Task<RestResult<CowEventDto>> AddOkEventAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] OkEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/open")]
        Task<RestResult<CowEventDto>> AddOpenEventAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] StandardEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/prev")]
        Task<RestResult<CowEventDto>> AddPrevEventAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] PrevEventDataDto dto);

        /// <summary>
        /// Lame, mastitis and culture diagnoses have their own data DTOs. The diagnoses from
        /// pneumonia through other all take ProtocolEventDataDto.
        /// </summary>
        [Post("/dairies/{dairyId}/cows/{dairyCowId}/lame")]
        Task<RestResult<CowEventDto>> DiagnoseLameAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] LameDiagnosisDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/mastitis")]
        Task<RestResult<CowEventDto>> DiagnoseMastitisAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] MastitisDiagnosisDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/culture")]
        Task<RestResult<CowEventDto>> DiagnoseCultureAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] CultureDiagnosisDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/pneumonia")]
        Task<RestResult<CowEventDto>> DiagnosePneumoniaAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] ProtocolEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/metritis")]
        Task<RestResult<CowEventDto>> DiagnoseMetritisAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] ProtocolEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/retainedplacenta")]
        Task<RestResult<CowEventDto>> DiagnoseRetainedPlacentaAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] ProtocolEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/ketosis")]
        Task<RestResult<CowEventDto>> DiagnoseKetosisAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] ProtocolEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/milkfever")]
        Task<RestResult<CowEventDto>> DiagnoseMilkFeverAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] ProtocolEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/displacedabomasum")]
        Task<RestResult<CowEventDto>> DiagnoseDisplacedAbomasumAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] ProtocolEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/diarrhea")]
        Task<RestResult<CowEventDto>> DiagnoseDiarrheaAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] ProtocolEventDataDto dto);

        [Post("/dairies/{dairyId}/cows/{dairyCowId}/other")]
        Task<RestResult<CowEventDto>> DiagnoseOtherAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] ProtocolEventDataDto dto);

        /// <summary>
        /// The scheduled vaccinate call in IDairyScheduledActivitiesClient wraps VaccEventDataDto
        /// in an upsert DTO. This call instead records the event directly as form fields.
        /// </summary>
        [Post("/dairies/{dairyId}/cows/{dairyCowId}/vaccinate")]
        Task<RestResult<CowEventDto>> AddVaccEventAsync(ulong dairyId, ulong dairyCowId, [Body(BodySerializationMethod.UrlEncoded)] VaccEventDataDto dto);

        /// <summary>
        /// Deletion is a POST to an events/delete path, not a DELETE, and sends no body.
        /// </summary>
        [Post("/dairies/{dairyId}/cows/{dairyCowId}/events/delete/{eventId}")]
        Task<RestResult<bool>> DeleteEventAsync(ulong dairyId, ulong dairyCowId, ulong eventId);

        /// <summary>
        /// T may be any type deriving from StandardEventDataDto, so one method covers updates to
        /// events of different kinds. The DTO is form-urlencoded like the add calls.
        /// </summary>
        [Put("/dairies/{dairyId}/cows/{dairyCowId}/events/update/{eventId}")]
        Task<RestResult<bool>> UpdateStandardEventAsync<T>(ulong dairyId, ulong dairyCowId, ulong eventId, [Body(BodySerializationMethod.UrlEncoded)] T dto) where T : StandardEventDataDto;
    }
}
