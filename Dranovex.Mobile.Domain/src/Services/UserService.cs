/*
 * Stores users in the local LiteDB database and moves any user list still held in local settings
 * into it on construction. Saving a user with a PIN clears the PINs of the other stored users in
 * the background. Passwords are decrypted with a given PIN, and removing dairy access goes to the
 * API.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LiteDB;
using Dranovex.Api.Client;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Mobile.Data.Context;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Infrastructure.Security;
using Dranovex.Mobile.Infrastructure.Settings;

namespace Dranovex.Mobile.Domain.Services
{
    public class UserService : IUserService
    {
        private readonly LocalDbContext _dbContext;
        private readonly ILocalSettings _localSettings;
        private readonly IMorpheusApiClient _morpheusApiClient;
        private readonly IEncryptionService _encryptionService;

        public UserService(LocalDbContext dbContext,
                           ILocalSettings localSettings,
                           IMorpheusApiClient morpheusApiClient,
                           IEncryptionService encryptionService)
        {
            _dbContext = dbContext;
            _localSettings = localSettings;
            _morpheusApiClient = morpheusApiClient;
            _encryptionService = encryptionService;
            // Runs on each construction, but copies only when the database has no users.
            MigrateFromLocalSettingsToDb();
        }

        public IList<User> GetUsers()
        {
            return _dbContext.Users.FindAll().ToList();
        }

        public User GetUser(ulong userId)
        {
            return _dbContext.Users.FindById(userId);
        }

        public void SaveUser(User user)
        {
            // Removing records with the same email first keeps one record per email even if the Id
            // differs. Upsert then inserts or replaces by Id.
            _dbContext.Users.DeleteMany(u => u.Email == user.Email);
            _dbContext.Users.Upsert(user);
            
            if(!string.IsNullOrWhiteSpace(user.Settings.Pin))
                Task.Run(async () => await ClearPins(user.Id));
        }

        public void DeleteUser(ulong userId)
        {
            _dbContext.Users.Delete(userId);
        }

        public void MigrateFromLocalSettingsToDb()
        {
            const string UserKey = "UsersKey";

            var users = _localSettings.GetValueOrDefault(UserKey, new List<User>());
            // Copies only when settings hold users and the database is empty; otherwise the
            // settings list is left untouched.
            if (users.Any() && _dbContext.Users.Count() == 0)
            {
                foreach (var user in users)
                {
                    _dbContext.Users.Insert(user);
                }

                _localSettings.Remove(UserKey);
            }
        }

        public async Task<bool> RemoveMyDairyAccessAsync(ulong dairyId)
        {
            var result = await _morpheusApiClient.CurrentUser.RemoveMyDairyAccessAsync(dairyId);
            return result.IsSuccessResult;
        }

        public User GetLastLoggedInUser()
        {
            // Null when no users are stored.
            var mostRecent = GetUsers()
                .OrderByDescending(u => u.Settings.LatestLogin)
                .FirstOrDefault();

            return mostRecent;
        }

        public string GetPwd(User user, string pin)
        {
            // Unlike SessionManager.GetPassword, there is no retry with an empty key.
            var password = _encryptionService.Decrypt(user.EncryptedPassword, pin);
            return password;
        }

        private async Task ClearPins(ulong? userId = null)
        {
            var users = GetUsers();

            foreach (var user in GetUsers())
            {
                // Skips the user whose PIN was just saved and any user without a PIN.
                if (userId.HasValue && user.Id == userId.Value)
                    continue;
                if (string.IsNullOrWhiteSpace(user.Settings.Pin))
                    continue;

                user.Settings.Pin = string.Empty;
                // Saving with an empty PIN starts no further ClearPins, since SaveUser only does
                // so for a non-blank PIN.
                await Task.Run(() => SaveUser(user));
            }
        }
    }
}
