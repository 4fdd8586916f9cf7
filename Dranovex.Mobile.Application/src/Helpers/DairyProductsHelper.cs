/*
 * Caches the dairy's feature set and exposes it as UI permission flags. RefreshDairyFeatures must
 * run first. Until it completes, or when any nested section is missing, every flag is false and
 * ProductType falls back to Conventional. Each flag is true only when its permission is explicitly
 * true.
 */
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Application.Helpers
{
    public class DairyProductsHelper
    {
        private IDairyService _dairyService;
        private DairyFeatures _dairyFeatures;

        public DairyProductsHelper(IDairyService dairyService)
        {
            _dairyService = dairyService;
        }

        public async Task RefreshDairyFeatures(ulong dairyId, ulong userId)
        {
            _dairyFeatures = await _dairyService.GetDairyFeatures(dairyId, userId);
        }

        public bool EnableWorklistsTab => _dairyFeatures?.DairyComp?.Worklists?.Retrieve == true;
        public bool EnableEventsTab => _dairyFeatures?.DairyComp?.StoredEvents?.Create == true;
        public bool EnableAddAnimal => _dairyFeatures?.DairyComp?.Animals?.Create == true;
        public bool EnableEditItems => _dairyFeatures?.DairyComp?.StoredItems?.Update == true;
        public bool EnableUpdateTasks => _dairyFeatures?.DairyComp?.AnimalTask?.Update == true;


        public DairyProductType ProductType => _dairyFeatures?.ProductType ?? DairyProductType.Conventional;
    }
}
