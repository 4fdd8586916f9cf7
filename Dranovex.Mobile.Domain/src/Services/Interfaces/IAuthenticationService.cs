/*
 * Declares login, pin setup, forgot-password, logout and token refresh.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Models;

namespace Dranovex.Mobile.Domain.Services.Interfaces
{
    public interface IAuthenticationService
    {
        /// <summary>
        /// Credential login; the pin defaults to an empty string, and the result type pairs a User
        /// with a string.
        /// </summary>
        Task<Result<User, string>> LoginAsync(string username, string password, string pin="");

        /// <summary>
        /// Login for an already known user with a pin; online defaults to false.
        /// </summary>
        Task<bool> LoginAsync(User user, string pin, bool online=false);

        void SetPin(User user, string pin, string password);

        IList<User> GetPreviouslyLoggedInUsers();

        Task<bool> RequestForgotPasswordAsync(string email);

        Task<bool> LogoutAsync();

        Task<MorpheusToken> RefreshTokenAsync(string username, string password, string pin="");
    }
}
