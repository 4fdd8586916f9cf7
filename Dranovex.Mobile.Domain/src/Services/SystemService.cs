/*
 * Fetches system messages from the API and maps them to local SystemMessage entities.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Api.Client;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Mapper;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Domain.Services.RequestHandler;

namespace Dranovex.Mobile.Domain.Services
{
    public class SystemService : ServiceBase, ISystemService
    {
        private readonly IMorpheusApiClient _morpheusApiClient;

        public SystemService(IMorpheusApiClient morpheusApiClient,
                             MorpheusAuthenticationHelper morpheusAuthenticationHelper,
                             IRequestHandler requestHandler
                             ) : base(morpheusAuthenticationHelper,
                                      requestHandler)
        {
            _morpheusApiClient = morpheusApiClient;
        }

        public async Task<IList<SystemMessage>> GetSystemMessagesAsync()
        {
            // Calls the API client directly, without CallApi's session check, timeout or retry.
            var systemMessagesResult = await _morpheusApiClient.System.GetSystemMessagesAsync();
            // A null or failed result yields an empty list rather than null, so callers can
            // enumerate it without checks. On success, each item in Items goes through
            // Mapper.ToSystemMessage.
            return systemMessagesResult is null || !systemMessagesResult.IsSuccessResult ?
                                                                      new List<SystemMessage>() :
                                                                      systemMessagesResult.SuccessValue.Items.Select(m => Mapper.Mapper.ToSystemMessage(m)).ToList();
        }
    }
}
