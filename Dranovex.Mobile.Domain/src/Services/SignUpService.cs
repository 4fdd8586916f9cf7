/*
 * Requests a sign-up email through the API client and reports whether it succeeded.
 */
using System;
using System.Threading.Tasks;
using Dranovex.Api.Client;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Domain.Services.RequestHandler;

namespace Dranovex.Mobile.Domain.Services
{
    public class SignUpService : ServiceBase, ISignUpService
    {
        private readonly IMorpheusApiClient _apiClient;

        public SignUpService(IMorpheusApiClient apiClient, MorpheusAuthenticationHelper morpheusAuthenticationHelper, IRequestHandler requestHandler)
            : base(morpheusAuthenticationHelper, requestHandler)
        {
            _apiClient = apiClient;
        }

        public async Task<Tuple<bool, int?>> RequestSignUpEmailAsync(string email) 
        {
            // Calls the API directly rather than through CallApi, so no session check, timeout or
            // retry applies.
            var signUpResponse = await _apiClient.Authentication.RequestSignUpAsync(email);
            // Pairs the success flag with the error code, which is null when no error value is
            // present.
            return Tuple.Create(signUpResponse.IsSuccessResult,signUpResponse.ErrorValue?.ErrorCode);
        }
    }
}
