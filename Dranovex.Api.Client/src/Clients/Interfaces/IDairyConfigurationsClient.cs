/*
 * Declares the asynchronous reads and updates of a dairy's configuration: event code, vet code,
 * breeding result and reproduction code definitions, quarter labels, hospital list event codes,
 * cow card settings, event and item entry definitions, fresh settings and unassigned standard item
 * numbers. Each call takes the dairy id first and returns a Task wrapping a RestResult. Several
 * settings are read and written with the same DTO type, so a caller can fetch a value, change it
 * and send it back.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IDairyConfigurationsClient
    {
        /// <summary>
        /// Insert takes the whole definition. The update below takes the event code separately,
        /// along with an update-specific DTO.
        /// </summary>
        Task<RestResult<bool>> InsertEventCodeDefinitionAsync(ulong dairyId, EventCodeDefinitionDto definition);

        Task<RestResult<bool>> UpdateEventCodeDefinitionAsync(ulong dairyId, int eventCode, EventCodeDefinitionUpdateDto definition);

        Task<RestResult<CollectionDto<EventCodeDefinitionDto>>> GetProtocolEventCodeDefinitionsAsync(ulong dairyId);

        Task<RestResult<CollectionDto<ChoiceDefinitionDto>>> GetQuarterLabelsAsync(ulong dairyId);

        /// <summary>
        /// Takes the same collection type GetQuarterLabelsAsync returns, so the labels are sent as
        /// a full collection and not one at a time.
        /// </summary>
        Task<RestResult<bool>> UpdateQuarterLabelsAsync(ulong dairyId, CollectionDto<ChoiceDefinitionDto> updatedLabels);

        Task<RestResult<CollectionDto<BreedingResultCodeDefinitionDto>>> GetBreedingResultCodeDefinitionsAsync(ulong dairyId);

        Task<RestResult<HospitalListEventCodesDefinitionDto>> GetHospitalListEventCodesAsync(ulong dairyId);

        Task<RestResult<CollectionDto<VetCodeDefinitionDto>>> GetVetCodeDefinitionsAsync(ulong dairyId);

        /// <summary>
        /// Uses the same DTO type as GetHospitalListEventCodesAsync.
        /// </summary>
        Task<RestResult<bool>> UpdateHospitalListEventCodesAsync(ulong dairyId, HospitalListEventCodesDefinitionDto definitionDto);

        /// <summary>
        /// Updates one vet code, keyed by its int code, with an update DTO. The next method sends a
        /// full collection of definitions instead.
        /// </summary>
        Task<RestResult<bool>> UpdateVetCodeDefinitionAsync(ulong dairyId, int vetCode, VetCodeDefinitionUpdateDto vetCodeDefinitionUpdate);
        Task<RestResult<bool>> UpdateVetCodeDefinitionsAsync(ulong dairyId, CollectionDto<VetCodeDefinitionDto> definitions);

        Task<RestResult<CollectionDto<ReproductionCodeDefinitionDto>>> GetReproductionCodesAsync(ulong dairyId);

        Task<RestResult<CowCardConfigDto>> GetCowCardConfigAsync(ulong dairyId);
        /// <summary>
        /// Returns an IList, not the CollectionDto that most reads here use.
        /// </summary>
        Task<RestResult<IList<EventCodeDefinitionDto>>> GetEventsDefinitionAsync(ulong dairyId);

        /// <summary>
        /// Returns all event code definitions with event entry definitions.
        /// </summary>
        /// <param name="promptsOnly">True to only return event entry definitions that have a prompt</param>
        Task<RestResult<CollectionDto<EventEntryDefinitionDto>>> GetEventEntryDefinitions(ulong dairyId, bool promptsOnly = false);
        /// <summary>
        /// The single-code form of GetEventEntryDefinitions, with the same promptsOnly default of
        /// false.
        /// </summary>
        Task<RestResult<EventEntryDefinitionDto>> GetEventEntryDefinition(ulong dairyId, int eventCode, bool promptsOnly = false);

        Task<RestResult<FreshConfigurationDto>> GetFreshConfiguration(ulong dairyId);

        /// <summary>
        /// Takes the same DTO type that GetFreshConfiguration returns.
        /// </summary>
        Task<RestResult<bool>> UpdateFreshConfiguration(
            ulong dairyId, FreshConfigurationDto freshConfigurationDto);

        Task<RestResult<ItemEntryDefinitionDto>> GetItemEntryDefinition(ulong dairyId, int itemNumber);

        /// <summary>
        /// Looks up several items at once from an int array of item numbers. GetItemEntryDefinition
        /// takes just one.
        /// </summary>
        Task<RestResult<CollectionDto<ItemEntryDefinitionDto>>> GetItemEntryDefinitions(ulong dairyId, int[] itemNumbers);

        /// <summary>
        /// Returns the StandardItemNumber values themselves, not definition DTOs.
        /// </summary>
        Task<RestResult<CollectionDto<StandardItemNumber>>> GetUnassignedStandardItemNumbersAsync(ulong dairyId);
    }
}
