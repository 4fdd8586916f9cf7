/*
 * Wraps the dairy configuration endpoints of the REST API in typed async calls. Every method
 * builds a relative route under "dairies/{dairyId}/config/..." and passes it, with any body, to
 * the injected IRestClient. Reads return its RestResult unchanged, while writes go through
 * ToBooleanRestResult, so callers get only a RestResult<bool>. GetEventsDefinitionAsync is the one
 * method that reshapes a response, by unwrapping the collection's Items. No state is kept between
 * calls except the shared rest client, so the methods can be called in any order.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Extensions;

namespace Dranovex.Api.Client.Clients
{
    /// <summary>
    /// Implements IDairyConfigurationsClient. Each method maps to exactly one HTTP request through
    /// the shared rest client.
    /// </summary>
    public class DairyConfigurationsClient : IDairyConfigurationsClient
    {
        /// <summary>
        /// Root segment at the start of every route this class builds.
        /// </summary>
        private const string BaseUri = "dairies";

        /// <summary>
        /// The only dependency. Every request goes through it, so whatever it adds to a request
        /// applies to every call here.
        /// </summary>
        private readonly IRestClient _restClient;

        public DairyConfigurationsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// Creates an event code by POSTing the definition. The response is read as a string and
        /// then reduced to a bool result, so the caller never sees the body the server returns.
        /// </summary>
        public async Task<RestResult<bool>> InsertEventCodeDefinitionAsync(ulong dairyId,
            EventCodeDefinitionDto definition)
        {
            return (await _restClient.PostAsync<string>($"{BaseUri}/{dairyId}/config/eventCodes", definition))
                .ToBooleanRestResult();
        }

        /// <summary>
        /// Updates one event code, which goes in the route. For example, dairy 7 and code 12 give
        /// "dairies/7/config/eventCodes/12".
        /// </summary>
        public async Task<RestResult<bool>> UpdateEventCodeDefinitionAsync(ulong dairyId, int eventCode,
            EventCodeDefinitionUpdateDto definition)
        {
            return (await _restClient.PutAsync<string>($"{BaseUri}/{dairyId}/config/eventCodes/{eventCode}", definition))
                .ToBooleanRestResult();
        }

        /// <summary>
        /// Reads from the "protocols/events" route, which is not the "events" route that
        /// GetEventsDefinitionAsync uses.
        /// </summary>
        public async Task<RestResult<CollectionDto<EventCodeDefinitionDto>>> GetProtocolEventCodeDefinitionsAsync(ulong dairyId)
        {
            return await _restClient.GetAsync<CollectionDto<EventCodeDefinitionDto>>($"{BaseUri}/{dairyId}/config/protocols/events");
        }

        public async Task<RestResult<CollectionDto<BreedingResultCodeDefinitionDto>>>
            GetBreedingResultCodeDefinitionsAsync(ulong dairyId)
        {
            return await _restClient
                .GetAsync<CollectionDto<BreedingResultCodeDefinitionDto>>($"{BaseUri}/{dairyId}/config/breedingResultCodes");
        }

        public async Task<RestResult<CollectionDto<ChoiceDefinitionDto>>> GetQuarterLabelsAsync(ulong dairyId)
        {
            return await _restClient.GetAsync<CollectionDto<ChoiceDefinitionDto>>($"{BaseUri}/{dairyId}/config/quarters");
        }

        /// <summary>
        /// Replaces the quarter labels with one PUT of the whole collection. Unlike the event code
        /// writes, the response is read as bool before it is converted.
        /// </summary>
        public async Task<RestResult<bool>> UpdateQuarterLabelsAsync(ulong dairyId, CollectionDto<ChoiceDefinitionDto> quarterLabels)
        {
            return (await _restClient.PutAsync<bool>($"{BaseUri}/{dairyId}/config/quarters", quarterLabels))
                .ToBooleanRestResult();
        }

        public async Task<RestResult<HospitalListEventCodesDefinitionDto>> GetHospitalListEventCodesAsync(ulong dairyId)
        {
            return await _restClient.GetAsync<HospitalListEventCodesDefinitionDto>($"{BaseUri}/{dairyId}/config/hospital");
        }

        public async Task<RestResult<CollectionDto<VetCodeDefinitionDto>>> GetVetCodeDefinitionsAsync(ulong dairyId)
        {
            return await _restClient.GetAsync<CollectionDto<VetCodeDefinitionDto>>($"{BaseUri}/{dairyId}/config/vetCodes");
        }

        public async Task<RestResult<bool>> UpdateHospitalListEventCodesAsync(ulong dairyId,
            HospitalListEventCodesDefinitionDto definitionDto)
        {
            return (await _restClient.PutAsync<bool>($"{BaseUri}/{dairyId}/config/hospital", definitionDto))
                .ToBooleanRestResult();
        }

        /// <summary>
        /// Updates a single vet code at the singular "vetCode/{code}" route. The bulk update below
        /// and the read above use the plural "vetCodes".
        /// </summary>
        public async Task<RestResult<bool>> UpdateVetCodeDefinitionAsync(ulong dairyId, int vetCode,
            VetCodeDefinitionUpdateDto vetCodeDefinitionUpdateDto)
        {
            return (await _restClient.PutAsync<string>(
                $"{BaseUri}/{dairyId}/config/vetCode/{vetCode}", vetCodeDefinitionUpdateDto))
                .ToBooleanRestResult();
        }

        /// <summary>
        /// Sends the whole vet code collection in one PUT, not one request per code.
        /// </summary>
        public async Task<RestResult<bool>> UpdateVetCodeDefinitionsAsync(ulong dairyId,
            CollectionDto<VetCodeDefinitionDto> definitions)
        {
            return (await _restClient.PutAsync<string>(
                $"{BaseUri}/{dairyId}/config/vetCodes", definitions))
                .ToBooleanRestResult();
        }

        public async Task<RestResult<CollectionDto<ReproductionCodeDefinitionDto>>> GetReproductionCodesAsync(ulong dairyId)
        {
            return await _restClient.GetAsync<CollectionDto<ReproductionCodeDefinitionDto>>(
                $"{BaseUri}/{dairyId}/config/reproductionCodes");
        }

        public async Task<RestResult<CowCardConfigDto>> GetCowCardConfigAsync(ulong dairyId)
        {
            return await _restClient.GetAsync<CowCardConfigDto>($"{BaseUri}/{dairyId}/config/cowcard");
        }

        /// <summary>
        /// The lambda given to MapResponseValue turns the CollectionDto into its Items list. The
        /// null-conditional r?.Items gives null instead of throwing when the value is null.
        /// </summary>
        public async Task<RestResult<IList<EventCodeDefinitionDto>>> GetEventsDefinitionAsync(ulong dairyId)
        {
            var result = await _restClient.GetAsync<CollectionDto<EventCodeDefinitionDto>>($"{BaseUri}/{dairyId}/config/events");

            return result.MapResponseValue<IList<EventCodeDefinitionDto>>(r => r?.Items);
        }

        /// <summary>
        /// bool.ToString formats the flag, so the query reads "promptsOnly=True" or
        /// "promptsOnly=False". The parameter is still sent when the default false is used.
        /// </summary>
        public async Task<RestResult<CollectionDto<EventEntryDefinitionDto>>> GetEventEntryDefinitions(ulong dairyId,
            bool promptsOnly = false)
        {
            return await _restClient.GetAsync<CollectionDto<EventEntryDefinitionDto>>(
                $"{BaseUri}/{dairyId}/config/eventEntryDefinitions?promptsOnly={promptsOnly}");
        }

        /// <summary>
        /// Same as the collection read, but for one event code. For example, dairy 3, code 40 and
        /// promptsOnly true give "dairies/3/config/eventEntryDefinitions/40?promptsOnly=True".
        /// </summary>
        public async Task<RestResult<EventEntryDefinitionDto>> GetEventEntryDefinition(ulong dairyId, int eventCode,
            bool promptsOnly = false)
        {
            return await _restClient.GetAsync<EventEntryDefinitionDto>(
                $"{BaseUri}/{dairyId}/config/eventEntryDefinitions/{eventCode}?promptsOnly={promptsOnly}");
        }

        public async Task<RestResult<FreshConfigurationDto>> GetFreshConfiguration(ulong dairyId)
        {
            return await _restClient.GetAsync<FreshConfigurationDto>($"{BaseUri}/{dairyId}/config/fresh");
        }

        public async Task<RestResult<bool>> UpdateFreshConfiguration(ulong dairyId,
            FreshConfigurationDto freshConfigurationDto)
        {
            return (await _restClient.PutAsync<bool>($"{BaseUri}/{dairyId}/config/fresh", freshConfigurationDto))
                .ToBooleanRestResult();
        }

        /// <summary>
        /// Uses the singular "itemEntryDefinition" route. The batch read below uses the plural
        /// form.
        /// </summary>
        public async Task<RestResult<ItemEntryDefinitionDto>> GetItemEntryDefinition(ulong dairyId, int itemNumber)
        {
            return await _restClient.GetAsync<ItemEntryDefinitionDto>(
                $"{BaseUri}/{dairyId}/config/itemEntryDefinition/{itemNumber}");
        }

        public async Task<RestResult<CollectionDto<ItemEntryDefinitionDto>>> GetItemEntryDefinitions(ulong dairyId, int[] itemNumbers)
        {
            // The item numbers become a query string under the key "ids", which is appended after
            // "?". Several definitions then come back in one request instead of one
            // GetItemEntryDefinition call per number.
            var queryString = itemNumbers.ToQueryString("ids");
            return await _restClient.GetAsync<CollectionDto<ItemEntryDefinitionDto>>(
                $"{BaseUri}/{dairyId}/config/itemEntryDefinitions?{queryString}");
        }

        public async Task<RestResult<CollectionDto<Dranovex.Models.Herd.StandardItemNumber>>> GetUnassignedStandardItemNumbersAsync(ulong dairyId)
        {
            return await _restClient.GetAsync<CollectionDto<Dranovex.Models.Herd.StandardItemNumber>>(
                $"{BaseUri}/{dairyId}/config/availableStandardItemNumbers");
        }
    }
}
