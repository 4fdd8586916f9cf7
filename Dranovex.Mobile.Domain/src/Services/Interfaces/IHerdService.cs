/*
 * Declares herd access: synchronous lookups such as GetCows, GetCow and GetPen, alongside async
 * fetches by dairy and cow id, most of them wrapped in QueryResult. It also exposes dot-id
 * settings, item definitions, cow and item writes with per-dairy send-queue calls, and id lookups
 * by electronic id or identity property.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Shared.Models;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Domain.Search;
using Dranovex.Mobile.Domain.Services.RequestHandler;
using Dranovex.Models.Herd;
using Dranovex.Models.Sorting;

namespace Dranovex.Mobile.Domain.Services.Interfaces
{
    public interface IHerdService : IServiceBase
    {
        int DotIdFactor { get; }
        bool ReverseDotId { get; }
        OverheadItems OverheadItems { get; }
        void ClearLocalDataAlreadySent(ulong dairyId, DateTimeOffset lastModified, bool forceDelete);
        /// <summary>
        /// Uses the same paging and optional pattern as IHerdStorage.SearchCows and returns the
        /// same CowIndex list type.
        /// </summary>
        IList<CowIndex> GetCows(int page, int pageSize, string findBy, CowSearchPattern? pattern = null);
        CowIndex GetCowFromIndex(ulong dairyCowId);
        Pen GetPen(int penNumber);

        Task<Cow> FetchCowAsync(ulong dairyId, ulong cowId);

        Task<QueryResult<Dictionary<CowItemCard, IList<CowItem>>>> FetchCowCardAsync(ulong dairyId, ulong cowId);

        /// <summary>
        /// lactation is optional and defaults to null when no lactation is given.
        /// </summary>
        Task<QueryResult<IList<CowEvent>>> FetchCowEventsAsync(ulong dairyId, ulong cowId, int? lactation = null);
        Task<QueryResult<IList<CowEvent>>> FetchCowEventsByEventCodeAsync(ulong dairyId, ulong cowId, StandardEventCode eventCode);

        /// <summary>
        /// Both embryo queries take optional conditions and sorting that default to null; fresh and
        /// frozen embryos are separate calls.
        /// </summary>
        Task<QueryResult<IList<DairyEmbryo>>> FetchFreshEmbryosByDairyIdAsync(ulong dairyId, EmbryoQueryConditionsDto conditionsDto = null, SortingDto<DairyEmbryoSort> sortingDto = null);

        Task<QueryResult<IList<DairyEmbryo>>> FetchFrozenEmbryosByDairyIdAsync(ulong dairyId, EmbryoQueryConditionsDto conditionsDto = null, SortingDto<DairyEmbryoSort> sortingDto = null);

        Task<QueryResult<IList<CowTestDay>>> FetchCowTestDaysAsync(ulong dairyId, ulong cowId);

        Task<QueryResult<IList<CowPrevLact>>> FetchCowPrevLactsAsync(ulong dairyId, ulong cowId);

        Task<QueryResult<DailyMilkProduction>> FetchCowDailyMilkAsync(ulong dairyId, ulong cowId);

        Task<QueryResult<IList<SourceFarm>>> FetchSourceFarmsAsync(ulong dairyId);

        /// <summary>
        /// Resolves to a numeric cow id; compare GetCowIdByEletronicId on IHerdStorage, which takes
        /// no dairy or item list.
        /// </summary>
        Task<ulong> FetchCowIdByElectronicIdAsync(string electronicId, ulong dairyId, List<int> scannableIdsItems);

        /// <summary>
        /// Despite the Async suffix, this returns the list directly, not a Task.
        /// </summary>
        IList<CowItemDefinition> GetCowItemsDefinitionAsync();

        IList<CowItem> GetCowItemsFromLocalStorage(ulong cowId);

        Task<IList<int>> GetScannableIdsItemsAsync(ulong dairyId);
        Task<IList<string>> GetQuartersAsync(ulong dairyId);
        Task<IList<int>> GetAssignableIdsItemsAsync(ulong dairyId);

        Task<string> GetNextCowNumberAsync(ulong dairyId);

        IList<ItemEntryDefinition> LoadItemsDefinitions();

        Task<ItemEntryDefinition> LoadItemDefinitionsByItemId(ulong dairyId, int itemNumber);

        Task<bool> SetCowItemAsync(ulong dairyId, ulong cowId, ItemChangeData itemChangeData);

        Task<bool> SetCowItemsAsync(ulong dairyId, ulong cowId, IList<ItemChangeData> itemsChangeData);

        Task<bool> CreateCowAsync(ulong dairyId, DairyCowCreate dairyCowCreate);

        Task<IList<CowItem>> GetSpecificItemsAsync(ulong dairyId, ulong cowId, int[] ids);

        /// <summary>
        /// Synchronous single-item counterpart of GetSpecificItemsAsync that returns a CowItem
        /// directly.
        /// </summary>
        CowItem GetSpecificItemAsync(ulong dairyId, ulong cowId, int id);

        /// <summary>
        /// Two overloads exist: one by dairy cow id alone, and one by dairy, cow number and a point
        /// in time.
        /// </summary>
        Cow GetCow(ulong dairyCowId);
        /// <summary>
        /// Three per-dairy send calls cover cow item changes, item edits and created cows.
        /// </summary>
        Task SendCowItemQueueAsync(ulong dairyId);
        Task SendCowItemEditionQueueAsync(ulong dairyId);
        Task SendDairyCowsCreatedQueueAsync(ulong dairyId);
        Cow FetchCowByNumberAsync(int cowNumber);

        /// <summary>
        /// animalType is nullable; the dairy, search text and identity property are required.
        /// </summary>
        Task<IList<CowIndex>> FindCowsByDairyCowIdentity(ulong dairyID, string find, DairyCowIdentityProperty dairyCowIdentityProperty, AnimalType? animalType);

        bool IsLuidData { get; set; }

        Task<bool> HaveInventoryCows(ulong dairyId);

        Task<bool> HaveUpdatesHerd(ulong dairyId);

        Task UpdateHerdAsync(ulong dairyId);

        /// <summary>
        /// Takes a known cow and an electronic id in addition to the dairy and cow ids.
        /// </summary>
        Task<Cow> GetAndVerifyCowAsyncV2(ulong dairyId, ulong cowId, Cow knownCow, string electronicId);

        Cow GetCow(ulong dairyId, int cowNumber, DateTimeOffset at);

        string GetIdentifierValue(ulong dairyCowId);
    }
}
