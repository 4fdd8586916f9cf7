/*
 * Holds the session state: the current token in memory, and the current user and PIN in local
 * settings. Setting a non-null token raises AgreementsApprovalRequired when agreements are pending
 * and cancels any pending silent-authentication wait. The stored user and PIN are used together to
 * decrypt the password.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Models;
using Dranovex.Mobile.Infrastructure.Network;
using Dranovex.Mobile.Infrastructure.Security;
using Dranovex.Mobile.Infrastructure.Settings;

namespace Dranovex.Mobile.Domain.Services
{
    public class SessionManager : ISessionManager
    {
        private const string TemporarySecondFactorAuthenticationKey = "Temporary2FA";
        private const string TemporaryUserKey = "TemporaryUser";
        private const string LastUser = "LastLoggedInUser";

        private readonly ILocalSettings _localSettings;
        private readonly IReachabilityMonitor _reachabilityMonitor;
        private readonly IEncryptionService _encryptionService;

        private CancellationTokenSource _silentAuthenticationWaiter;

        public event EventHandler<SilentAuthenticationEventArgs> SilentAuthenticationRequired;
        public event EventHandler AgreementsApprovalRequired;

        public SessionManager(ILocalSettings localSettings,
                              IReachabilityMonitor reachabilityMonitor,
                              IEncryptionService encryptionService)
        {
            _localSettings = localSettings;
            _reachabilityMonitor = reachabilityMonitor;
            _encryptionService = encryptionService;
        }

        public MorpheusToken Token { get; set; }

        public User CurrentUser
        {
            // Null when no user has been stored.
            get => _localSettings.GetValueOrDefault(TemporaryUserKey, null as User);
            set => _localSettings.AddOrUpdateValue(TemporaryUserKey, value);
        }

        public string Pin
        {
            // Empty string when no PIN has been stored.
            get => _localSettings.GetValueOrDefault(TemporarySecondFactorAuthenticationKey, string.Empty);
            set => _localSettings.AddOrUpdateValue(TemporarySecondFactorAuthenticationKey, value);
        }

        /// <summary>
        /// Treated as up to date while offline, and also when no token is held, since a null
        /// TokenType is not AgreementPending.
        /// </summary>
        public async Task<bool> AreAgreementsUpToDate()
        {
            if (_reachabilityMonitor.ConnectionState == ConnectionState.Disconnected)
                return true;
            return Token?.TokenType != TokenType.AgreementPending;
        }

        public void SetToken(MorpheusToken token)
        {
            Token = token;

            // A null token is stored but raises no event and leaves any silent-authentication wait
            // running.
            if (token is null)
                return;

            if (Token?.TokenType == TokenType.AgreementPending)
                AgreementsApprovalRequired?.Invoke(this, EventArgs.Empty);

            OnTokenChanged();
        }

        public bool IsTokenExpired()
        {
            // A missing token counts as expired; expiry is compared with the current local time.
            return Token == null || Token?.ExpirationTime < DateTimeOffset.Now;
        }

        public string GetPassword()
        {
            var password = _encryptionService.Decrypt(CurrentUser.EncryptedPassword, Pin);
            // When decryption with the PIN yields nothing, the password is decrypted again with an
            // empty key.
            if (string.IsNullOrEmpty(password))
                password = _encryptionService.Decrypt(CurrentUser.EncryptedPassword, string.Empty);

            return password;
        }

        private void OnTokenChanged()
        {
            // Runs only for non-null tokens; nothing happens when no waiter is set.
            _silentAuthenticationWaiter?.Cancel();
        }
    }
}
