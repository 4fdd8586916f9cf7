/*
 * Creates, updates and deletes one dairy's cow item cards through the injected rest client. Create
 * returns the stored card. Update and delete read the response as a string and turn it into a
 * boolean with ToBooleanRestResult.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Client.RestClient;

namespace Dranovex.Api.Client.Clients.HerdConfiguration
{
    public class CowItemCardClient: ICowItemCardClient
    {
        private const string BaseUri = "dairies";
        private readonly IRestClient _restClient;

        public CowItemCardClient(IRestClient restClient)
        {
            _restClient = restClient;
        }
        
        public async Task<RestResult<CowItemCardDto>> CreateCowItemCardAsync(ulong dairyId, CowItemCardDto cowItemCard)
        {
            return await _restClient.PostAsync<CowItemCardDto>(
                $"{BaseUri}/{dairyId}/config/itemcards", cowItemCard);
        }
        
        /// <summary>
        /// The card id in the route comes from cowItemCardDto.Id, not from a separate argument. The
        /// dto must therefore carry the id of the card being replaced.
        /// </summary>
        public async Task<RestResult<bool>> UpdateCowItemCardAsync(ulong dairyId, CowItemCardDto cowItemCardDto)
        {
            return (await _restClient.PutAsync<string>(
                $"{BaseUri}/{dairyId}/config/itemcards/{cowItemCardDto.Id}", cowItemCardDto)).ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> DeleteCowItemCardAsync(ulong dairyId, ulong cowItemCardId)
        {
            return (await _restClient.DeleteAsync<string>(
                $"{BaseUri}/{dairyId}/config/itemcards/{cowItemCardId}")).ToBooleanRestResult();
        }
    }
}
