/*
 * Runs start-up work for a user: fetching dairies, deleting care packages older than
 * CarePackagesTtlInDays (14) and checking for system messages, each delegated to another service.
 */
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Domain.Services
{
    public class SetupService : ISetupService
    {
        private const int CarePackagesTtlInDays = 14;

        private readonly IDairyService _dairyService;
        private readonly ICarePackagesService _carePackagesService;
        private readonly INotificationService _notificationService;


        public SetupService(IDairyService dairyService, ICarePackagesService carePackagesService, INotificationService notificationService)
        {
            _dairyService = dairyService;
            _carePackagesService = carePackagesService;
            _notificationService = notificationService;
        }

        public async Task FetchInitialData(User user)
        {
            await _dairyService.FetchDairiesAsync(user);
        }

        public async Task CleanUpExpiredPackagesAsync(User user)
        {
            var userDairies = await _dairyService.GetMyDairiesAsync(user, 0, int.MaxValue);

            foreach (var userDairy in userDairies)
            {
                // Deletes a dairy's packages when they were last modified more than 14 days ago,
                // e.g. now minus 15 days qualifies and now minus 13 does not. A dairy with no
                // package metadata compares as false and is kept.
                if (userDairy.HerdPackageMetadata?.LastModified < System.DateTimeOffset.Now.AddDays(-CarePackagesTtlInDays))
                    await _carePackagesService.DeletePackagesAsync(user.Id, userDairy.Id);
            }
        }

        public async Task GetSystemMessagesAsync()
        {
            await _notificationService.CheckForSystemMessagesAsync();
        }
    }
}
