namespace Dranovex.Api.Client.Clients
{
    using System.Threading.Tasks;
    using RestClient;
    using Result;
    using Interfaces;
    using Shared.Models;
    using Shared.Models.Herd;

    public class SavedCommandClient : ISavedCommandClient
    {
        /* Request Uri Templates */
        private const string BaseUri = "dairies";

        /* Initialized at construction */
        private readonly IRestClient _restClient;

        #region Ctor
        public SavedCommandClient(IRestClient restClient)
        {
            _restClient = restClient;
        }
        #endregion

        
        public async Task<RestResult<SavedCommandDto>> CreateSavedCommandAsync(ulong dairyId, SavedCommandUpsertDto savedCommandDto) =>
            await _restClient.PostAsync<SavedCommandDto>($"{BaseUri}/{dairyId}/savedCommands", savedCommandDto);

        public async Task<RestResult<SavedCommandDto>> UpdateSavedCommandAsync(ulong dairyId, ulong savedCommandId, SavedCommandUpsertDto savedCommandDto) =>
            await _restClient.PutAsync<SavedCommandDto>($"{BaseUri}/{dairyId}/savedCommands/{savedCommandId}", savedCommandDto);

        /// <summary>
        /// Although typed as SavedCommandDto, the delete body is discarded and only success is
        /// reported.
        /// </summary>
        public async Task<RestResult<bool>> DeleteSavedCommandAsync(ulong dairyId, ulong savedCommandId) =>
            (await _restClient.DeleteAsync<SavedCommandDto>($"{BaseUri}/{dairyId}/savedCommands/{savedCommandId}"))
            .ToBooleanRestResult();

        /// <summary>
        /// Query must not be null. This uses Dranovex.Models.PaginatedResult, which is a
        /// distinct type from the Shared models namespace.
        /// </summary>
        public async Task<RestResult<Dranovex.Models.PaginatedResult<SavedCommandDto>>> GetSavedCommandListAsync(ulong dairyId, SavedCommandQueryDto savedCommandQueryDto) =>
            await _restClient.GetAsync<Dranovex.Models.PaginatedResult<SavedCommandDto>>($"{BaseUri}/{dairyId}/savedCommands?{savedCommandQueryDto.AsQueryString()}");

        /// <summary>
        /// The statement is escaped before being inserted into the path, so characters such as "/" or
        /// "?" do not change the route. It also shares its path shape with the id-based routes.
        /// </summary>
        public async Task<RestResult<SavedCommandDto>> GetSavedCommandByStatementAsync(ulong dairyId, string statement) =>
            await _restClient.GetAsync<SavedCommandDto>($"{BaseUri}/{dairyId}/savedCommands/{System.Uri.EscapeDataString(statement)}");

        /// <summary>
        /// Favoriting goes under reportCommands, not savedCommands, and returns the resulting saved
        /// command.
        /// </summary>
        public async Task<RestResult<SavedCommandDto>> FavoriteReportCommandAsync(ulong dairyId, ulong reportCommandDefinitionId, SavedCommandDto savedCommandDto) =>
            await _restClient.PostAsync<SavedCommandDto>($"{BaseUri}/{dairyId}/reportCommands/{reportCommandDefinitionId}/favorite", savedCommandDto);

        public async Task<RestResult<bool>> UnfavoriteReportCommandAsync(ulong dairyId, ulong reportCommandDefinitionId) =>
            (await _restClient.DeleteAsync<SavedCommandDto>($"{BaseUri}/{dairyId}/reportCommands/{reportCommandDefinitionId}/favorite"))
            .ToBooleanRestResult();
    }
}
