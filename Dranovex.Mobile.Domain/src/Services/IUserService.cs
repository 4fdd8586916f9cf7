/*
 * Declares storage of known users by id, lookup of the last logged-in user, removal of dairy
 * access by dairy id, and getting a password string for a user and pin.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Domain.Services
{
    public interface IUserService
    {
        IList<User> GetUsers();

        User GetUser(ulong userId);

        void SaveUser(User user);

        void DeleteUser(ulong userId);

        Task<bool> RemoveMyDairyAccessAsync(ulong dairyId);

        User GetLastLoggedInUser();

        string GetPwd(User user, string pin);
    }
}
