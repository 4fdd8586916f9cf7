/*
 * Calls the authentication and permission endpoints through an injected IRestClient. It covers
 * sign-up, password reset and change, several login forms, token refresh, logout, token
 * introspection and user info. It also checks dairy, company, zone-integration, system and feature
 * permissions. Each method sends one request and either returns the typed result or reduces it to
 * a RestResult<bool>, which is what every permission check returns. RefreshTokenAsync is the only
 * method here that changes the shared rest client, so later requests made through it carry the
 * refreshed token.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Auth;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients
{
    public class AuthClient : IAuthClient
    {
        private readonly IRestClient _restClient;

        #region constructors

        public AuthClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// Used by most of the permission checks. The other routes spell out "auth" literally, so
        /// changing this value does not move them.
        /// </summary>
        private const string BaseUri = "auth";

        /// <summary>
        /// Only the email is sent, wrapped in a RegisterUserDto.
        /// </summary>
        public async Task<RestResult<MessageDto>> RequestSignUpAsync(string email) =>
            await _restClient.PostAsync<MessageDto>("auth/signup", new RegisterUserDto() { Email = email });

        /// <summary>
        /// The token becomes the last path segment of the route, and the rest of the sign-up data
        /// goes in the body.
        /// </summary>
        public async Task<RestResult<bool>> FinishSignUpAsync(string token, FinishSignUpDto finishSignUpDto) =>
            (await _restClient.PostAsync<FinishSignUpDto>("auth/signup/finish/" + token, finishSignUpDto)).ToBooleanRestResult();

        public async Task<RestResult<bool>> FinishSignUpLiteAsync(string token, FinishSignUpLiteDto finishSignUpLiteDto) =>
            (await _restClient.PostAsync<FinishSignUpLiteDto>("auth/signup/finish/lite/" + token, finishSignUpLiteDto)).ToBooleanRestResult();

        public async Task<RestResult<MessageDto>> RequestForgotPasswordEmailAsync(string email) =>
            await _restClient.PostAsync<MessageDto>("auth/password/forgot",
                new ForgotPasswordRequestDto() { Email = email });

        /// <summary>
        /// Posts with no body and returns the same result object it receives, whether or not it
        /// succeeded.
        /// </summary>
        public async Task<RestResult<LoginTokenDto>> RefreshTokenAsync()
        {
            var result = await _restClient.PostAsync<LoginTokenDto>("auth/refresh", null);

            // On failure the header is left as it was.
            if (result.IsSuccessResult)
            {
                // A token "abc" is passed to AddOrUpdateHeader as the value "bearer abc" under the
                // name "Authorization".
                _restClient.AddOrUpdateHeader("Authorization", "bearer " + result.SuccessValue.Token);
            }

            return result;
        }

        /// <summary>
        /// Logout posts no body and keeps only whether it succeeded; it does not touch the
        /// Authorization header.
        /// </summary>
        public async Task<RestResult<bool>> LogoutAsync() =>
            (await _restClient.PostAsync<LoginTokenDto>("auth/logout", null)).ToBooleanRestResult();

        public async Task<RestResult<MessageDto>> VerifyPasswordResetTokenAsync(string token) =>
            await _restClient.GetAsync<MessageDto>("auth/password/verify/" + token, null);

        public async Task<RestResult<LoginTokenDto>> ResetPasswordAsync(string token, NewPasswordDto newPassword) =>
            await _restClient.PostAsync<LoginTokenDto>("auth/password/reset/" + token, newPassword);

        public async Task<RestResult<LoginTokenDto>> LoginAsync(LoginCredentialsDto credentials) =>
            await _restClient.PostAsync<LoginTokenDto>("auth/login", credentials);

        public async Task<RestResult<LoginTokenDto>> LoginWithGoogleAsync() =>
            await _restClient.PostAsync<LoginTokenDto>("auth/login-google", null);

        /// <summary>
        /// The admin token is sent as the request body, not in the route.
        /// </summary>
        public async Task<RestResult<LoginTokenDto>> LoginAdminAsync(string adminToken) =>
            await _restClient.PostAsync<LoginTokenDto>($"auth/loginAdmin", adminToken);

        public async Task<RestResult<bool>> ChangePasswordAsync(ChangePasswordDto changePassword) =>
            (await _restClient.PostAsync<ChangePasswordDto>("/api/my/password", changePassword)).ToBooleanRestResult();

        /// <summary>
        /// The access level enum is written into the route by its name; for example, dairyId 5
        /// gives "auth/dairies/5/" followed by that name.
        /// </summary>
        public async Task<RestResult<bool>> VerifyDairyAccessLevelAsync(ulong dairyId, DairyAccessLevel dairyAccessLevel) =>
            (await _restClient.PostAsync<bool>($"{BaseUri}/dairies/{dairyId}/{dairyAccessLevel}", null))
                    .ToBooleanRestResult();

        /// <summary>
        /// Same kind of check as the one above, but the dairy is named by herd code in the route
        /// instead of by id.
        /// </summary>
        public async Task<RestResult<bool>> VerifyDairyAccessLevelByHerdcodeAsync(string herdcode, DairyAccessLevel dairyAccessLevel) =>
            (await _restClient.PostAsync<bool>($"{BaseUri}/herds/{herdcode}/{dairyAccessLevel}", null))
                    .ToBooleanRestResult();

        public async Task<RestResult<bool>> VerifyCompanyAccessLevelAsync(ulong companyId, CompanyAccessLevel companyAccessLevel) =>
            (await _restClient.PostAsync<bool>($"{BaseUri}/companies/{companyId}/{companyAccessLevel}", null))
            .ToBooleanRestResult();

        public async Task<RestResult<bool>> VerifyZoneIntegrationDairyAccessLevelAsync(DairyAccessLevel dairyAccessLevel) =>
            (await _restClient.PostAsync<bool>($"{BaseUri}/zones/integrations/dairyAccessLevels/{dairyAccessLevel}", null))
                    .ToBooleanRestResult();

        public async Task<RestResult<bool>> VerifySystemAccessLevelAsync(SystemAccessLevel systemAccessLevel) =>
                (await _restClient.PostAsync<bool>($"{BaseUri}/system/{systemAccessLevel}", null))
                    .ToBooleanRestResult();

        /// <summary>
        /// The dairy ids go in the POST body, so one call covers the whole list.
        /// </summary>
        public async Task<RestResult<bool>> VerifyDairiesAccessLevel(DairyAccessLevel dairyAccessLevel, IList<ulong> dairies) =>
            (await _restClient.PostAsync<bool>($"{BaseUri}/dairyAccessLevels/{dairyAccessLevel}", dairies))
                    .ToBooleanRestResult();

        /// <summary>
        /// Unlike the access-level checks, which POST, the feature checks use GET.
        /// </summary>
        public async Task<RestResult<bool>> VerifyFeaturePermissions(string featureKey, string featureRole, ulong dairyId) =>
            (await _restClient.GetAsync<bool>($"{BaseUri}/features/{featureKey}/{featureRole}/dairies/{dairyId}"))
                .ToBooleanRestResult();

        public async Task<RestResult<bool>> VerifyFeatureRolePermissionsAsync(string featureKey, string featureRole) =>
            (await _restClient.GetAsync<bool>($"auth/features/{featureKey}/roles/{featureRole}"))
                .ToBooleanRestResult();

        public async Task<RestResult<bool>> VerifyFeatureDairyPermissionsAsync(string featureKey, ulong dairyId) =>
            (await _restClient.GetAsync<bool>($"{BaseUri}/features/{featureKey}/dairies/{dairyId}"))
                .ToBooleanRestResult();

        /// <summary>
        /// The response is read as a string-to-object dictionary, so callers pick values out by
        /// key.
        /// </summary>
        public async Task<RestResult<Dictionary<string, object>>> IntrospectTokenAsync(IntrospectionDto token) =>
            await _restClient.PostAsync<Dictionary<string, object>>("auth/token/introspect", token);

            /// <summary>
            /// Unlike introspection, the values here are read as strings.
            /// </summary>
            public async Task<RestResult<Dictionary<string, string>>> GetUserInfoAsync() =>
            await _restClient.GetAsync<Dictionary<string, string>>("auth/userinfo", null);

        #endregion methods
    }
}
