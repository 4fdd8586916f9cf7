/*
 * Decides whether the app can make authenticated calls. It checks internet reachability, and when
 * the session manager reports an expired token it asks the authentication service for a new one
 * using the current user's email and password. EnsureSession decrypts the stored encrypted
 * password with the session PIN. RefreshToken instead takes the password from the session manager
 * directly and refreshes without checking expiry.
 */
using System.Threading.Tasks;
using Dranovex.Mobile.Domain.Models;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Infrastructure.Network;
using Dranovex.Mobile.Infrastructure.Security;

namespace Dranovex.Mobile.Domain.Services
{
    public class MorpheusAuthenticationHelper
    {
        IAuthenticationService _authenticationService;
        IEncryptionService _encryptionService;
        ISessionManager _sessionManager;
        INetworkHelperProxy _networkHelperProxy;
        
        public MorpheusAuthenticationHelper(IAuthenticationService authenticationService, IEncryptionService encryptionService, ISessionManager sessionManager, INetworkHelperProxy networkHelperProxy)
        {
            _authenticationService = authenticationService;
            _encryptionService = encryptionService;
            _sessionManager = sessionManager;
            _networkHelperProxy = networkHelperProxy;
        }

		/// <summary>
		/// Returns false when offline without touching the token, true when online and the token is
		/// still valid, and otherwise the outcome of a refresh.
		/// </summary>
		public async Task<bool> EnsureSession()
        {			
            if (_networkHelperProxy.IsInternetConnectionAvailable)
                if (IsTokenExpired())
                {
                    // A refresh counts as successful whenever a non-null token comes back.
                    var token = await _authenticationService?.RefreshTokenAsync(_sessionManager?.CurrentUser?.Email, _encryptionService?.Decrypt(_sessionManager?.CurrentUser?.EncryptedPassword, _sessionManager?.Pin), "");
                    return token != null;
                }
                else
                    return true;
            else
                return false;
        }
        public async Task<bool> RefreshToken()
        {
            var token = await _authenticationService.RefreshTokenAsync(_sessionManager.CurrentUser.Email, _sessionManager.GetPassword(), "");
            return token != null;
        }

        public bool IsConnectionAvalaible
        {
            get { return _networkHelperProxy.IsInternetConnectionAvailable; }
        }

        private bool IsTokenExpired() => _sessionManager.IsTokenExpired();
    }
}
