/*
 * Two ways to authenticate the shared REST client. TokenAuthentication uses a token it already
 * holds and makes no request. UsernamePasswordAuthentication posts credentials to the login
 * endpoint and uses the returned token. On success each puts the token into a bearer Authorization
 * header on the REST client, which later calls then carry.
 */
using System.Net;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Auth;

namespace Dranovex.Api.Client
{
    public class TokenAuthentication : IAuthenticationStrategy
    {
        private readonly string _token;

        public TokenAuthentication(string token)
        {
            _token = token;
        }

        public async Task<RestResult<LoginTokenDto>> Authenticate(IRestClient restClient)
        {
            // A null or empty token yields an Unauthorized result and leaves any existing
            // Authorization header in place.
            if (string.IsNullOrEmpty(_token))
            {
                return new RestResult<LoginTokenDto>(HttpStatusCode.Unauthorized,
                    new ErrorMessageDto((int) ErrorCode.Unauthorized, "Invalid Token"), null, null);
            }

            restClient.AddOrUpdateHeader("Authorization", "bearer " + _token);

            var tokenPayload = new LoginTokenDto
            {
                Token = _token
            };

            // The result echoes the token back with status OK without asking the server whether it
            // accepts the token.
            return await Task.FromResult(new RestResult<LoginTokenDto>(HttpStatusCode.OK, tokenPayload, null, null));
        }
    }

    public class UsernamePasswordAuthentication : IAuthenticationStrategy
    {
        public string Username { get; set; }
        public string Password { get; set; }

        public async Task<RestResult<LoginTokenDto>> Authenticate(IRestClient restClient)
        {
            var credentials = new LoginCredentialsDto
            {
                Username = Username,
                Password = Password
            };

            var loginResult = await restClient.PostAsync<LoginTokenDto>("/api/auth/login", credentials);
            // A failed login is returned as it is, and the Authorization header is left unchanged.
            if (!loginResult.IsSuccessResult)
            {
                return loginResult;
            }

            restClient.AddOrUpdateHeader("Authorization", "bearer " + loginResult.SuccessValue.Token);

            return loginResult;
        }
    }
}
