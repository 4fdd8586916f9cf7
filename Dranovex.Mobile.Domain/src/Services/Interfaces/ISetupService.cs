/*
 * Declares async setup steps: fetching initial data and clearing expired packages for a user, and
 * getting system messages.
 */
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Domain.Services.Interfaces
{
    public interface ISetupService
    {
        Task FetchInitialData(User user);

        Task CleanUpExpiredPackagesAsync(User user);

        Task GetSystemMessagesAsync();
    }
}
