/*
 * Signs users in, either online with username and password or locally with a PIN that decrypts a
 * stored password. An online login decodes the returned token into the session manager, builds or
 * updates the stored user from the profile, avatar and token permissions, and saves the password
 * encrypted with the PIN. Token refresh re-authenticates with the same credentials and reloads
 * only the dairy edit permissions. Logout clears the PIN, token and current user from the session,
 * and wipes the PIN on the last logged-in user. Session state and the stored user are kept in step
 * by saving through the user service and then assigning the current user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Dranovex.Api.Client;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Mapper;
using Dranovex.Mobile.Domain.Models;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Infrastructure.Security;

namespace Dranovex.Mobile.Domain.Services
{
    public class AuthenticationService : IAuthenticationService
    {
        private readonly IMorpheusApiClient _morpheusApiClient;
        private readonly IEncryptionService _encryptionService;
        private readonly ITokenService _tokenService;
        private readonly ISessionManager _sessionManager;
        private readonly IUserService _userService;

        public AuthenticationService(IMorpheusApiClient morpheusApiClient, 
            IEncryptionService encryptionService,
            ITokenService tokenService, 
            ISessionManager sessionManager,
            IUserService userService)
        {
            _morpheusApiClient = morpheusApiClient;
            _encryptionService = encryptionService;
            _tokenService = tokenService;
            _sessionManager = sessionManager;
            _userService = userService;
        }

        /// <summary>
        /// Failures come back as error results: the server's error description, or an empty string
        /// when the agreement is still pending, no token resulted, or any exception was thrown.
        /// </summary>
        public async Task<Result<User, string>> LoginAsync(string username, string password, string pin = "")
        {
            try
            {
                var authorizationStrategy = new UsernamePasswordAuthentication
                {
                    Username = username,
                    Password = password
                };
                var loginResponse = await _morpheusApiClient.AuthenticateAsync(authorizationStrategy);

                if (!loginResponse.IsSuccessResult)
                    return new Result<User, string>(loginResponse.ErrorValue.ErrorDescription);

                var token = new MorpheusToken(_tokenService.Decode(loginResponse.SuccessValue?.Token));
                _sessionManager.SetToken(token);
                // The token is already stored at this point, so a pending-agreement login leaves a
                // session token but no current user.
                if (_sessionManager.Token == null || _sessionManager.Token?.TokenType == TokenType.AgreementPending)
                    return new Result<User, string>(string.Empty);

                // A user who has not logged in before is created from the token's user id and the
                // username as email.
                var user = _userService.GetUser(token.UserId) ?? new User { Id = token.UserId, Email = username };
                user.Details = await GetUserProfileAsync();
                // For example, first name "Ana" with no last name gives "Ana " and Trim makes it
                // "Ana"; with no profile both parts are null and the name is empty.
                user.DisplayName = $"{user.Details?.FirstName} {user.Details?.LastName}".Trim();
                user.FirstName = user.Details?.FirstName;
                user.LastName = user.Details?.LastName;
                // A failed avatar download only leaves Avatar unchanged and does not fail the
                // login.
                try
                {
                    if (!string.IsNullOrEmpty(user.Details?.AvatarUrl))
                        user.Avatar = await DownloadImage(user.Details?.AvatarUrl);
                }
                catch
                {
                    //ignore
                }

                // Writable dairies are added without clearing, so any dairies already stored for
                // the user are kept.
                token.Permissions.DairyRoles.ForEach(r =>
                {
                    if (r.AccessLevels.Contains(DairyAccessLevels.Edit))
                        user.WritableDairies.Add(r.DairyId);
                });
                // The PIN and its entry time are recorded only for a non-empty PIN, while the
                // session PIN and the password encryption below use whatever was passed.
                if (!string.IsNullOrEmpty(pin))
                {
                    user.Settings.Pin = pin;
                    user.Settings.LatestPinEntry = DateTimeOffset.UtcNow;
                }

                _sessionManager.Pin = pin;
                user.Settings.LatestLogin = DateTimeOffset.UtcNow;
                user.EncryptedPassword = _encryptionService.Encrypt(password, pin);
                _userService.SaveUser(user);
                _sessionManager.CurrentUser = user;
                return new Result<User, string>(user);
            }
            catch
            {
                // Any exception, including one from decoding or saving, is reported as an empty
                // error rather than propagated.
                return new Result<User,string>(string.Empty);
            }
        }

        /// <summary>
        /// Returns the new token, or null when authentication fails or any exception occurs. A
        /// pending-agreement token is stored and returned without touching the user.
        /// </summary>
        public async Task<MorpheusToken> RefreshTokenAsync(string username, string password, string pin = "")
        {
            try
            {
                // With no password given, the stored encrypted password is decrypted with the
                // saved PIN, which requires a current user.
                if (string.IsNullOrEmpty(password))
                {
                    var user = _userService.GetUser(_sessionManager.CurrentUser.Id);
                    password = _encryptionService.Decrypt(user.EncryptedPassword, user.Settings.Pin);
                }
                var authorizationStrategy = new UsernamePasswordAuthentication
                {
                    Username = username,
                    Password = password
                };
                var loginResponse = await _morpheusApiClient.AuthenticateAsync(authorizationStrategy);

                if (!loginResponse.IsSuccessResult)
                    return null;

                var token = new MorpheusToken(_tokenService.Decode(loginResponse.SuccessValue?.Token));
                _sessionManager.SetToken(token);
                if (token.TokenType == TokenType.AgreementPending)
                    return token;
                // Unlike login, permissions are cleared and rebuilt, so dairies no longer editable
                // on the server are removed.
                var userSession = _userService.GetUser(_sessionManager.CurrentUser.Id);
                //get and update permissions from latest server data only. permissions can be saved locally
                userSession.WritableDairies.Clear();
                token.Permissions.DairyRoles.ForEach(r =>
                {
                    if (r.AccessLevels.Contains(DairyAccessLevels.Edit))
                        userSession.WritableDairies.Add(r.DairyId);
                });
                _sessionManager.CurrentUser = userSession;
                _userService.SaveUser(_sessionManager.CurrentUser);
                return token;
            }
            catch
            {
                //ignore
            }
            return null;
        }

        /// <summary>
        /// Re-encrypts the password under the new PIN; this must happen together with storing the
        /// PIN, or a later PIN login could not decrypt it.
        /// </summary>
        public void SetPin(User user, string pin,string password)
        {
            user.EncryptedPassword = _encryptionService.Encrypt(password, pin);

            user.Settings.Pin = pin;
            user.Settings.LatestPinEntry = DateTimeOffset.UtcNow;
            _sessionManager.Pin = pin;
            _userService.SaveUser(user);
        }

        /// <summary>
        /// Verifies the PIN by decrypting the stored password; a null or empty result counts as a
        /// wrong PIN. With online set, it also performs a full login, which overwrites the stored
        /// user details.
        /// </summary>
        public async Task<bool> LoginAsync(User user, string pin, bool online = false)
        {
            try
            {
                var password = _encryptionService.Decrypt(user?.EncryptedPassword, pin);
                if (string.IsNullOrEmpty(password))
                    return false;

                if (online)
                {
                    var loginResult = await LoginAsync(user?.Email, password, pin);
                    if (!loginResult.IsSuccessResult)
                        return false;
                }

                // The session is set only after every check passes, so a failure leaves the
                // previous session untouched.
                _sessionManager.Pin = pin;
                _sessionManager.CurrentUser = user;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public IList<User> GetPreviouslyLoggedInUsers()
        {
            return _userService.GetUsers();
        }

        public async Task<bool> RequestForgotPasswordAsync(string email)
        {
            var forgotPasswordResponse = await _morpheusApiClient.Authentication.RequestForgotPasswordEmailAsync(email);
            return forgotPasswordResponse.IsSuccessResult;
        }

        /// <summary>
        /// Resetting LatestPinEntry to the minimum value and clearing the PIN means the next
        /// sign-in cannot reuse a PIN.
        /// </summary>
        public Task<bool> LogoutAsync()
        {
            var user = _userService.GetLastLoggedInUser();
            if (user != null)
            {
                user.Settings.LatestPinEntry = DateTimeOffset.MinValue;
                user.Settings.Pin = string.Empty;
                _userService.SaveUser(user);
            }
            _sessionManager.Pin = null;
            _sessionManager.SetToken(null);
            _sessionManager.CurrentUser = null;
            return Task.FromResult(true);
        }

        /// <summary>
        /// Returns null when the profile call fails, and callers handle that with null-conditional
        /// access.
        /// </summary>
        private async Task<DetailedUser> GetUserProfileAsync()
        {
            RestResult<UserProfileWithAddressDto> getUserProfileResult = await _morpheusApiClient.CurrentUser.GetMyProfileAsync();
            return getUserProfileResult.SuccessValue?.ToDetailedUser();
        }

        private async Task<byte[]> DownloadImage(string imageUrl)
        {
            HttpClient httpClient = new HttpClient();
            var contentsTask = httpClient.GetByteArrayAsync(imageUrl);
            return await contentsTask;
        }
    }
}
