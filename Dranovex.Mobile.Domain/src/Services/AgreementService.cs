/*
 * Fetches the mobile user agreement, privacy policy and terms and conditions as HTML, and records
 * which of them the user accepted. Acceptance first needs EnsureSessionClient to succeed. A
 * successful acceptance returns a login token, which is decoded and stored in the session manager.
 * That token's dairy roles then rebuild the current user's writable dairies, and the user is
 * saved.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Dranovex.Api.Client;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Auth;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Models;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Domain.Services.RequestHandler;
using Dranovex.Mobile.Infrastructure.Security;

namespace Dranovex.Mobile.Domain.Services
{
    public class AgreementService : ServiceBase, IAgreementService
    {
        private readonly IMorpheusApiClient _morpheusApiClient;
        private readonly ISessionManager _sessionManager;
        private readonly ITokenService _tokenService;
        private readonly IUserService _userService;

        public AgreementService(IMorpheusApiClient morpheusApiClient, IUserService userService,
                                ISessionManager sessionManager, ITokenService tokenService,
                                MorpheusAuthenticationHelper morpheusAuthenticationHelper, IRequestHandler requestHandler)
            : base(morpheusAuthenticationHelper, requestHandler)
        {
            _morpheusApiClient = morpheusApiClient;
            _sessionManager = sessionManager;
            _tokenService = tokenService;
            _userService = userService;
        }

        public async Task<string> GetUserAgreementAsync()
        {
            // If CallApi yields null, the method returns null rather than throwing; the same holds
            // for the two methods below.
            var result = await CallApi(() => _morpheusApiClient.ServiceAgreementClient.GetUserAgreementAsHtmlAsync(ClientType.Mobile));
            return result?.SuccessValue;
        }

        public async Task<string> GetPrivacyPolicyAsync()
        {
            var result = await CallApi(() => _morpheusApiClient.ServiceAgreementClient.GetPrivacyPolicyAsHtmlAsync(ClientType.Mobile));
            return result?.SuccessValue;
        }

        public async Task<string> GetTermsAndConditionsAsync()
        {
            var result = await CallApi(() => _morpheusApiClient.ServiceAgreementClient.GetTermsAndConditionsAsHtmlAsync(ClientType.Mobile));
            return result?.SuccessValue;
        }

        public async Task<bool> AcceptUserAgreementAsync(bool endUserAccepted, bool privacyPolicyAccepted,
                                                         bool termsAndConditionsAccepted)
        {
            var agreementDto = new AgreementAcceptanceDto
            {
                EndUserSubscriptionAccepted = endUserAccepted,
                PrivacyPolicyAccepted = privacyPolicyAccepted,
                TermsAccepted = termsAndConditionsAccepted
            };

            // The result stays null when EnsureSessionClient returns false, so no request is sent
            // and the method returns false.
            RestResult<LoginTokenDto> result = null;
            if (await EnsureSessionClient())
                result = await _morpheusApiClient.ServiceAgreementClient.AcceptUserAgreementAsync(agreementDto);
            if (result != null && result.IsSuccessResult)
            {
                // The decoded token replaces the session token before permissions are rebuilt, so
                // the session and the saved user reflect the same acceptance.
                var token = new MorpheusToken(_tokenService.Decode(result?.SuccessValue.Token));
                _sessionManager.SetToken(token);
                RefreshUserPermissions(token);
            }

            return result != null && result.IsSuccessResult;
        }

        /// <summary>
        /// Does nothing when no user is signed in; otherwise it reloads the user from the user
        /// service and rebuilds its writable dairies from scratch.
        /// </summary>
        private void RefreshUserPermissions(MorpheusToken token)
        {
            if (_sessionManager.CurrentUser == null)
                return;
            var userSession = _userService.GetUser(_sessionManager.CurrentUser.Id);
            // The list is cleared first, so dairies that lost Edit access are removed, not just
            // new ones added. For example, roles for dairy 3 with Edit and dairy 5 without it
            // leave only 3.
            userSession.WritableDairies.Clear();
            token.Permissions.DairyRoles.ForEach(r =>
            {
                if (r.AccessLevels.Contains(DairyAccessLevels.Edit))
                    userSession.WritableDairies.Add(r.DairyId);
            });
            _sessionManager.CurrentUser = userSession;
            // The rebuilt user is stored both as the session's current user and through the user
            // service.
            _userService.SaveUser(_sessionManager.CurrentUser);
        }
    }
}
