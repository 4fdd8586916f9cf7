/*
 * Reads herd data for a dairy (cows, item cards, events, test days, previous lactations, daily
 * milk, embryos, source farms, overhead item lists) and queues herd changes made on the phone for
 * sending. Most reads first try the backend API, either after EnsureSessionClient reports true or
 * through CallApi, and fall back to the local herd store when no successful result comes back.
 * Many of them wrap the data in a QueryResult whose flag tells the caller whether the call
 * succeeded. Writes (item changes and created cows) are stored first in the LocalDbContext queues
 * and then sent if the device is online. Entries that were not sent stay pending for the queue
 * senders that UpdateHerdAsync runs, and sent entries are kept, marked AlreadySent with a
 * ShippingDate, until ClearLocalDataAlreadySent removes them. Local item reads overlay the queued
 * changes on the stored items, so edits show up before the store itself is refreshed.
 */
using Dranovex.Api.Client;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Extensions;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.LocalStorage;
using Dranovex.Mobile.Domain.Mapper;
using Dranovex.Mobile.Domain.CarePackages;
using System;
using Dranovex.Mobile.Domain.Search;
using System.Net;
using Dranovex.Mobile.Infrastructure.Network;
using Dranovex.Mobile.Data.Context;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Domain.Services.RequestHandler;
using Dranovex.Models.Herd;
using Dranovex.Models.Sorting;

namespace Dranovex.Mobile.Domain.Services
{
    public class HerdService : ServiceBase, IHerdService
    {
        private readonly IMorpheusApiClient _morpheusApiClient;
        private readonly ILocalStorage _localStorage;
        private readonly ISessionManager _sessionManager;
        private readonly INetworkHelperProxy _networkHelper;
        private readonly LocalDbContext _dbContext;
        /// <summary>
        /// Only GetCowFromIndex takes this lock, and it is per instance, so it serializes only
        /// callers that share this service object.
        /// </summary>
        private object _lock = new object();

        public HerdService(IMorpheusApiClient morpheusApiClient,
            ILocalStorage localStorage,
            ISessionManager sessionManager,
            INetworkHelperProxy networkHelper,
            LocalDbContext dbContext,
            MorpheusAuthenticationHelper morpheusAuthenticationHelper,
            IRequestHandler requestHandler)
            : base(morpheusAuthenticationHelper, requestHandler)
        {
            _morpheusApiClient = morpheusApiClient;
            _localStorage = localStorage;
            _sessionManager = sessionManager;
            _networkHelper = networkHelper;
            _dbContext = dbContext;
        }

        /// <summary>
        /// Tries the backend first. If the session check fails or the call is unsuccessful, it uses
        /// the locally stored cow found by cowId alone, without dairyId. Any exception also falls
        /// back to the local copy, so the result is null only when neither source has the cow.
        /// </summary>
        public async Task<Cow> FetchCowAsync(ulong dairyId, ulong cowId)
        {
            try
            {
                RestResult<CowDto> cowResult = null;
                if (await EnsureSessionClient())
                    cowResult = await _morpheusApiClient.Herd.GetCowAsync(dairyId, cowId);
                // Comparing with true makes a null cowResult, left when the session check failed,
                // count the same as a failed call.
                var cow = cowResult?.IsSuccessResult == true ? cowResult.SuccessValue : _localStorage.Herd.GetCow(cowId);

                return cow?.ToCow();
            }
            catch
            {
                return _localStorage.Herd.GetCow(cowId)?.ToCow();
            }
        }

        /// <summary>
        /// Goes through the same steps as FetchCowAsync: online cow when available, otherwise the
        /// local cow, and the local cow again on any exception.
        /// </summary>
        public async Task<Cow> FetchOpenTaskAsync(ulong dairyId, ulong cowId)
        {

            try
            {

                RestResult<CowDto> cowResult = null;
                if (await EnsureSessionClient())
                    cowResult = await _morpheusApiClient.Herd.GetCowAsync(dairyId, cowId);
                var cow = cowResult?.IsSuccessResult == true ? cowResult.SuccessValue : _localStorage.Herd.GetCow(cowId);

                return cow?.ToCow();
            }
            catch
            {
                return _localStorage.Herd.GetCow(cowId)?.ToCow();
            }
        }


        /// <summary>
        /// Yields 0 when the local herd or its overhead items are missing.
        /// </summary>
        public int DotIdFactor => _localStorage.Herd?.OverheadItems?.DotIdFactor ?? default(int);

        /// <summary>
        /// Yields false when the overhead items are absent. Only OverheadItems is null-checked
        /// here, not Herd.
        /// </summary>
        public bool ReverseDotId => _localStorage.Herd.OverheadItems?.ReverseDotId ?? false;
        public OverheadItems OverheadItems => _localStorage.Herd.OverheadItems;

        /// <summary>
        /// Paging and search are done entirely by local storage. The null-conditional operator
        /// covers the whole chain, so the result is null rather than empty when there is no local
        /// herd.
        /// </summary>
        public IList<CowIndex> GetCows(int page, int pageSize, string findBy, CowSearchPattern? pattern = null)
        {
            return _localStorage.Herd?.SearchCows(page, pageSize, findBy, pattern).ToList();
        }

        public CowIndex GetCowFromIndex(ulong dairyCowId)
        {
            // The lock covers both the lookup and the mapping. A cow that is not in local storage
            // gives null instead of reaching the mapper.
            lock (_lock) //To avoid multiple access when fetching cow actions
            {
                var cowDto = _localStorage.Herd.GetCow(dairyCowId);
                return cowDto != null ? Mapper.Mapper.ToCowIndex(cowDto) : null;
            }
        }

        /// <summary>
        /// Returns the first local pen with the number, or null if no pen matches.
        /// </summary>
        public Pen GetPen(int penNumber)
        {
            return _localStorage.Herd.Pens.FirstOrDefault(p => p.PenNumber == penNumber);
        }

        /// <summary>
        /// Gathers the item numbers of every card group, removes duplicates and asks the backend
        /// for those items in one call. For example, groups A{1,2} and B{2,3} make a request for
        /// [1,2,3]. The items are then split back into a dictionary keyed by group, and an item
        /// listed in several groups appears in each of them.
        /// </summary>
        public async Task<QueryResult<Dictionary<CowItemCard, IList<CowItem>>>> FetchCowCardAsync(
            ulong dairyId, ulong cowId)
        {
            var cowCardConfig = _localStorage.Herd.CowCardConfig;
            // Distinct keeps the request to one occurrence of each item number even when several
            // card groups share an item.
            var itemIds = cowCardConfig.SelectMany(ccc => ccc.Items).Distinct().ToArray();
            var onlineItemsResult = await CallApi(() => _morpheusApiClient.Herd.GetCowItemsAsync(dairyId, cowId, itemIds));
            // The flag reflects only that the call succeeded. It stays true when an empty online
            // list makes the code below use local items instead.
            var isOnlineData = onlineItemsResult?.IsSuccessResult == true;
            // If SuccessValue is null, the count comparison is null, which counts as false. So
            // both a missing and an empty online list lead to the local items with queued changes
            // overlaid.
            var cowItems = (isOnlineData && onlineItemsResult.SuccessValue?.Items.Count > 0)
                ? onlineItemsResult.SuccessValue.Items
                : GetItemsFromLocalStorage(cowId);
            if (cowItems == null)
                return null;
            // Each group's list keeps the items whose ItemNumber is in that group's Items, in the
            // order the items arrived. A group with no matching items gets an empty list, not a
            // missing key.
            var builtCowCard =
                cowCardConfig.ToDictionary(cowItemGroup => cowItemGroup,
                    cowItemGroup =>
                        (IList<CowItem>)
                        cowItems.Select(i => i.ToCowItem())
                            .Where(i => cowItemGroup.Items.Contains(i.ItemNumber))
                            .ToList());

            return new QueryResult<Dictionary<CowItemCard, IList<CowItem>>>(builtCowCard, isOnlineData);
        }

        /// <summary>
        /// Online, it asks for this one event code across the whole history: offset 0 with
        /// int.MaxValue as the page size. Offline or on failure, it filters the local events by
        /// comparing the stored integer code with the enum cast to int.
        /// </summary>
        public async Task<QueryResult<IList<CowEvent>>> FetchCowEventsByEventCodeAsync(ulong dairyId, ulong cowId,
            StandardEventCode eventCode)
        {     
            RestResult<QueryResultDto<CowEventDto>> onlineEventsResult = null;
            if (await EnsureSessionClient())
                onlineEventsResult = await _morpheusApiClient.Herd.GetCowEventsAsync(dairyId, cowId, null, new List<StandardEventCode>() { eventCode}, 0, int.MaxValue);
            var isOnlineData = onlineEventsResult?.IsSuccessResult == true;
            var cowEvents = !isOnlineData
                ? _localStorage.Herd.GetEvents(cowId).Where(e => e.EventCode == (int)eventCode)
                : onlineEventsResult.SuccessValue.Items;
            if (cowEvents == null)
                return null;
            return new QueryResult<IList<CowEvent>>(cowEvents.Select(e => e.ToCowEvent()).ToList(), isOnlineData);
        }

        /// <summary>
        /// The queue keeps at most one entry per ItemNumber, CowId and DairyId, because the delete
        /// before the insert replaces any earlier entry, pending or sent. Returns true when offline
        /// because the change is safely queued. Returns false when sending fails or any exception
        /// is thrown, and in both cases the entry stays pending for the queue senders.
        /// </summary>
        public async Task<bool> SetCowItemAsync(ulong dairyId, ulong cowId, ItemChangeData itemChangeData)
        {
            try
            {
                //first delete from the queue
                _dbContext.ItemChangeDataQueue.DeleteMany(wl => (wl.ItemNumber == itemChangeData.ItemNumber &&
                                                             wl.CowId == itemChangeData.CowId &&
                                                             wl.DairyId == itemChangeData.DairyId));
                //then insert it
                var result = _dbContext.ItemChangeDataQueue.Insert(itemChangeData);

                //we need to check network connection at the end, because even if there is not network connection, we
                //still want to update the data in localstorage
                if (!_networkHelper.IsInternetConnectionAvailable)
                    return true;               

                //attempt to send it
                var itemParam = new ItemsChangeDataDto
                {
                    Items = new List<ItemChangeDataDto>
                    {
                        itemChangeData.ToItemChangeDataDto()
                    }
                };
                // The request uses this method's dairyId and cowId, while the queue key uses the
                // values stored in itemChangeData, so callers are expected to pass matching
                // values.
                RestResult<bool> itemsSent = await CallApi(() => _morpheusApiClient.Items
                    .SetItemsAsync(dairyId, cowId, itemParam));
                // On failure the entry keeps AlreadySent unset. SendCowItemQueueAsync or
                // SendCowItemEditionQueueAsync then retries it, depending on IsEdition.
                if (!itemsSent.IsSuccessResult)
                    return false;


                //success
                //mark this data as already sent
                itemChangeData.AlreadySent = true;
                // ClearLocalDataAlreadySent compares this UTC time with its lastModified argument
                // to decide which sent entries can be dropped.
                itemChangeData.ShippingDate = DateTimeOffset.UtcNow;
                // The sent flag is stored by deleting the entry and inserting it again, the same
                // replace-by-key pattern used when queuing.
                _dbContext.ItemChangeDataQueue.DeleteMany(wl => (wl.ItemNumber == itemChangeData.ItemNumber &&
                                                             wl.CowId == itemChangeData.CowId &&
                                                             wl.DairyId == itemChangeData.DairyId));
                _dbContext.ItemChangeDataQueue.Insert(itemChangeData);
                return true;
            }
            catch
            {
                //dont do anything, since there is nothing to do when an error occured during shipping
                //changes are already stored in local data anyway
                return false;
            }
        }

        /// <summary>
        /// Same queue-then-send pattern as SetCowItemAsync, keyed by the creation's Id. Offline
        /// returns true with the entry pending. A failed send or any exception returns false and
        /// leaves the entry for SendDairyCowsCreatedQueueAsync.
        /// </summary>
        public async Task<bool> CreateCowAsync(ulong dairyId, DairyCowCreate dairyCowCreate)
        {
            try
            {
                //first delete from the queue
                _dbContext.DairyCowsCreatedQueue.DeleteMany(wl => wl.Id == dairyCowCreate.Id);
                //then insert it
                var result = _dbContext.DairyCowsCreatedQueue.Insert(dairyCowCreate);

                //we need to check network connection at the end, because even if there is not network connection, we
                //still want to update the data in localstorage
                if (!_networkHelper.IsInternetConnectionAvailable)
                    return true;

                RestResult<CowDto> createCowResult = await CallApi(() => _morpheusApiClient.Herd
                    .CreateCowAsync(dairyId, dairyCowCreate.ToDairyCowCreateDto()));
                // A null result from CallApi counts as a failed send.
                bool wasSentSuccessfully = createCowResult?.IsSuccessResult == true;
                if (!wasSentSuccessfully)
                {
                    return false;
                }

                //success, mark this data as already sent
                dairyCowCreate.AlreadySent = true;
                // This timestamp makes the entry eligible for removal by a later
                // ClearLocalDataAlreadySent call whose lastModified is later than it.
                dairyCowCreate.ShippingDate = DateTimeOffset.UtcNow;
                _dbContext.DairyCowsCreatedQueue.DeleteMany(wl => wl.Id == dairyCowCreate.Id);
                _dbContext.DairyCowsCreatedQueue.Insert(dairyCowCreate);
                return true;
            }
            catch
            {
                //dont do anything, since there is nothing to do when an error occured during shipping
                //changes are already stored in local data anyway
                return false;
            }
        }

        /// <summary>
        /// Sends every pending item change of the dairy that is not an edition, one request per
        /// entry. A failed entry is skipped and stays pending for the next run. The queue is read
        /// before the connection check, so an offline run still enumerates it but sends nothing.
        /// </summary>
        public async Task SendCowItemQueueAsync(ulong dairyId)
        {
            //fetch unsent data
            var itemChanges = _dbContext.ItemChangeDataQueue.FindAll()?.Where(x => x.DairyId == dairyId && !x.AlreadySent && !x.IsEdition)?.ToList();

            //only attempt to send the items if connection is OK
            if (!_networkHelper.IsInternetConnectionAvailable || itemChanges == null || itemChanges.Count() == 0)
                return;

            //attempt to send them one by one since at the moment only allows one at a time
            foreach (var item in itemChanges)
            {
                // Each request carries exactly one item, unlike the grouped edition sender.
                var itemParam = new ItemsChangeDataDto
                {
                    Items = new List<ItemChangeDataDto>
                    {
                        item.ToItemChangeDataDto()
                    }
                };
                RestResult<bool> itemsSent = await CallApi(() => _morpheusApiClient.Items
                    .SetItemsAsync(dairyId, item.CowId, itemParam));
                // Skipping leaves this entry unsent while the rest of the loop still tries the
                // other entries.
                if (!itemsSent.IsSuccessResult)
                {
                    continue;
                }

                //success
                //mark this data as already sent
                item.AlreadySent = true;
                // Each entry gets its own timestamp, taken when its request succeeds.
                item.ShippingDate = DateTimeOffset.UtcNow;
                // Replacing by key writes the AlreadySent flag back, so the next run's filter
                // leaves this entry out.
                _dbContext.ItemChangeDataQueue.DeleteMany(wl => (wl.ItemNumber == item.ItemNumber &&
                                                             wl.CowId == item.CowId &&
                                                             wl.DairyId == item.DairyId));
                _dbContext.ItemChangeDataQueue.Insert(item);
            }
        }

        /// <summary>
        /// Sends pending edition entries grouped by CowId, one request per cow carrying all of that
        /// cow's edits. For example, edits to items 10 and 11 of cow 5 and item 10 of cow 7 make
        /// two requests, the first with two items. A failed request leaves the whole group pending.
        /// </summary>
        public async Task SendCowItemEditionQueueAsync(ulong dairyId)
        {
            //fetch unsent data
            var itemChanges = _dbContext.ItemChangeDataQueue.FindAll()?.Where(x => x.DairyId == dairyId && !x.AlreadySent && x.IsEdition)?.ToList();
            // GroupBy is deferred, so the groups are built only when the loop below enumerates
            // them.
            var itemsGroupByCowId = itemChanges.GroupBy(x => x.CowId);

            //only attempt to send the items if connection is OK
            if (!_networkHelper.IsInternetConnectionAvailable || itemChanges == null || itemChanges.Count() == 0)
                return;

            //attempt to send them one by one since at the moment only allows one at a time
            foreach (var itemGroup in itemsGroupByCowId)
            {
                var itemParam = new ItemsChangeDataDto();
                // The request is made for itemGroup.Key, the cow the grouped entries belong to.
                itemParam.Items = new List<ItemChangeDataDto>(itemGroup.Select(x => x.ToItemChangeDataDto()));

                RestResult<bool> itemsSent = await CallApi(() => _morpheusApiClient.Items
                    .SetItemsAsync(dairyId, itemGroup.Key, itemParam));
                if (!itemsSent.IsSuccessResult)
                {
                    continue;
                }

                //success, mark this data as already sent
                foreach (var item in itemGroup.ToList())
                {
                    item.AlreadySent = true;
                    item.ShippingDate = DateTimeOffset.UtcNow;
                    _dbContext.ItemChangeDataQueue.DeleteMany(wl => (wl.ItemNumber == item.ItemNumber &&
                                                                 wl.CowId == item.CowId &&
                                                                 wl.DairyId == item.DairyId));
                    _dbContext.ItemChangeDataQueue.Insert(item);
                }
            }
        }

        /// <summary>
        /// Sends every pending cow creation of the dairy, one request per entry. Failed entries are
        /// skipped and stay pending, while successful ones are rewritten as sent.
        /// </summary>
        public async Task SendDairyCowsCreatedQueueAsync(ulong dairyId)
        {
            //fetch unsent data
            var dairyCowsCreated = _dbContext.DairyCowsCreatedQueue.FindAll()?.Where(x => x.DairyId == dairyId && !x.AlreadySent)?.ToList();

            //only attempt to send the entries if connection is OK
            if (!_networkHelper.IsInternetConnectionAvailable || dairyCowsCreated == null || dairyCowsCreated.Count() == 0)
                return;

            //attempt to send them one by one since at the moment only allows one at a time
            foreach (var dairyCow in dairyCowsCreated)
            {
                RestResult<CowDto> createCowResult = await CallApi(() => _morpheusApiClient.Herd
                    .CreateCowAsync(dairyId, dairyCow.ToDairyCowCreateDto()));
                // A null result from CallApi counts as not sent, the same as an unsuccessful one.
                bool wasSentSuccessfully = createCowResult?.IsSuccessResult == true;
                if (!wasSentSuccessfully)
                {
                    continue;
                }
                //success, mark this data as already sent
                dairyCow.AlreadySent = true;
                dairyCow.ShippingDate = DateTimeOffset.UtcNow;
                // The entry is rewritten by Id so that AlreadySent keeps it out of the next run's
                // filter.
                _dbContext.DairyCowsCreatedQueue.DeleteMany(wl => wl.Id == dairyCow.Id);
                _dbContext.DairyCowsCreatedQueue.Insert(dairyCow);
            }
        }

        /// <summary>
        /// Only entries marked AlreadySent for this dairy are removed from the two queues, so
        /// pending changes are never dropped here. With forceDelete, every sent entry goes.
        /// Otherwise only those shipped before lastModified go: an entry shipped at 10:00 is
        /// removed when lastModified is 10:05, and one shipped at 10:10 is kept.
        /// </summary>
        public void ClearLocalDataAlreadySent(ulong dairyId, DateTimeOffset lastModified, bool forceDelete)
        {
            if (forceDelete)
            {
                _dbContext.ItemChangeDataQueue.DeleteMany(it => it.DairyId == dairyId && it.AlreadySent);
                _dbContext.DairyCowsCreatedQueue.DeleteMany(it => it.DairyId == dairyId && it.AlreadySent);
            }
            else
            {
                _dbContext.ItemChangeDataQueue.DeleteMany(it => it.DairyId == dairyId && it.AlreadySent && it.ShippingDate < lastModified);
                _dbContext.DairyCowsCreatedQueue.DeleteMany(it => it.DairyId == dairyId && it.AlreadySent && it.ShippingDate < lastModified);
            }
        }

        /// <summary>
        /// Queries the backend with conditions and sorting built here: every record on one page,
        /// newest date first. There is no local fallback, so the result is null when the session
        /// check fails or the call is unsuccessful.
        /// </summary>
        public async Task<QueryResult<IList<DairyEmbryo>>> FetchFreshEmbryosByDairyIdAsync(ulong dairyId, EmbryoQueryConditionsDto conditionsDto = null, SortingDto<DairyEmbryoSort> sortingDto = null)
        {
            EmbryoQueryConditionsDto embryoQueryConditionsDto = new EmbryoQueryConditionsDto() { PageSize = int.MaxValue };
            SortingDto<DairyEmbryoSort> sortingDtoo = new SortingDto<DairyEmbryoSort>()
            {
                Field = DairyEmbryoSort.Date,
                Order = SortingOrder.Descending
            };
            RestResult<QueryResultDto<DairyEmbryoDto>> onlineEventsResult = null;
            if (await EnsureSessionClient())
                onlineEventsResult = await _morpheusApiClient.Embryos.GetFreshAsync(dairyId, embryoQueryConditionsDto, sortingDtoo);
            var isOnlineData = onlineEventsResult?.IsSuccessResult == true;
            var freshEmbryos = isOnlineData
                ? onlineEventsResult.SuccessValue.Items
                : null;

            if (freshEmbryos == null)
                return null;
            return new QueryResult<IList<DairyEmbryo>>(freshEmbryos.Select(e => e.ToDairyEmbryo()).ToList(), isOnlineData);
        }

        /// <summary>
        /// Same as the fresh-embryo query but against the frozen endpoint, again with no local
        /// fallback and null on failure.
        /// </summary>
        public async Task<QueryResult<IList<DairyEmbryo>>> FetchFrozenEmbryosByDairyIdAsync(ulong dairyId, EmbryoQueryConditionsDto conditionsDto = null, SortingDto<DairyEmbryoSort> sortingDto = null)
        {
            EmbryoQueryConditionsDto embryoQueryConditionsDto = new EmbryoQueryConditionsDto() { PageSize = int.MaxValue };
            SortingDto<DairyEmbryoSort> sortingDtoo = new SortingDto<DairyEmbryoSort>()
            {
                Field = DairyEmbryoSort.Date,
                Order = SortingOrder.Descending
            };
            RestResult<QueryResultDto<DairyEmbryoDto>> onlineEventsResult = null;
            if(await EnsureSessionClient())
                onlineEventsResult = await _morpheusApiClient.Embryos.GetFrozenAsync(dairyId, embryoQueryConditionsDto, sortingDtoo);
            var isOnlineData = onlineEventsResult?.IsSuccessResult == true;
            var frozenEmbryos = isOnlineData
                ? onlineEventsResult.SuccessValue.Items
                : null;

            if (frozenEmbryos == null)
                return null;
            return new QueryResult<IList<DairyEmbryo>>(frozenEmbryos.Select(e => e.ToDairyEmbryo()).ToList(), isOnlineData);
        }

        /// <summary>
        /// Online, it passes an empty event-code list and the optional lactation, and asks from
        /// offset 0 with int.MaxValue as the page size. The local fallback returns every stored
        /// event of the cow, whatever the lactation.
        /// </summary>
        public async Task<QueryResult<IList<CowEvent>>> FetchCowEventsAsync(ulong dairyId, ulong cowId, int? lactation = null)
        {
            RestResult <QueryResultDto<CowEventDto>> onlineEventsResult = null;
            if (await EnsureSessionClient())
                onlineEventsResult = await CallApi(() => _morpheusApiClient.Herd.GetCowEventsAsync(dairyId, cowId, lactation, new List<StandardEventCode>(), 0, int.MaxValue));
            var isOnlineData = onlineEventsResult?.IsSuccessResult == true;
            // A successful call with a null SuccessValue yields null here, and the method then
            // returns null without trying local data.
            var cowEvents = isOnlineData
                ? onlineEventsResult.SuccessValue?.Items
                : _localStorage.Herd.GetEvents(cowId);
            if (cowEvents == null)
                return null;
            return new QueryResult<IList<CowEvent>>(cowEvents.Select(e => e.ToCowEvent()).ToList(), isOnlineData);
        }

        /// <summary>
        /// All test days of the cow, from offset 0 with page size int.MaxValue when online,
        /// otherwise those stored locally. Null when the chosen source gives none.
        /// </summary>
        public async Task<QueryResult<IList<CowTestDay>>> FetchCowTestDaysAsync(ulong dairyId, ulong cowId)
        {
            RestResult<QueryResultDto<CowTestDayDto>> onlineTestDaysResult = null;
            if (await EnsureSessionClient())
                onlineTestDaysResult = await CallApi(() => _morpheusApiClient.Herd.GetCowTestDaysAsync(dairyId, cowId, lactation:null, 0, int.MaxValue));
            var isOnlineData = onlineTestDaysResult?.IsSuccessResult == true;
            var cowTestDays = isOnlineData
                ? onlineTestDaysResult.SuccessValue.Items
                : _localStorage.Herd.GetTestDays(cowId);
            if (cowTestDays == null)
                return null;
            return new QueryResult<IList<CowTestDay>>(cowTestDays.Select(e => e.ToCowTestDay()).ToList(), isOnlineData);
        }

        /// <summary>
        /// Previous lactations come from the backend on success, otherwise from local storage. Null
        /// when the chosen source has none.
        /// </summary>
        public async Task<QueryResult<IList<CowPrevLact>>> FetchCowPrevLactsAsync(ulong dairyId, ulong cowId)
        {
            RestResult<CollectionDto<CowPrevLactDto>> onlinePrevLactsResult = null;
            if (await EnsureSessionClient())
                onlinePrevLactsResult = await _morpheusApiClient.Herd.GetCowPrevLactsAsync(dairyId, cowId);
            var isOnlineData = onlinePrevLactsResult?.IsSuccessResult == true;
            var cowPrevLacts = isOnlineData
                ? onlinePrevLactsResult.SuccessValue.Items
                : _localStorage.Herd.GetPrevLacts(cowId);
            if (cowPrevLacts == null)
                return null;
            return new QueryResult<IList<CowPrevLact>>(cowPrevLacts.Select(e => e.ToCowPrevLact()).ToList(), isOnlineData);
        }

        /// <summary>
        /// A 404 from the backend is treated as an online answer that the cow has no daily milk
        /// data. That returns a QueryResult with a null value, which differs from a plain null,
        /// meaning neither source had data. Other failures fall back to the local record.
        /// </summary>
        public async Task<QueryResult<DailyMilkProduction>> FetchCowDailyMilkAsync(ulong dairyId, ulong cowId)
        {
            RestResult<DailyMilkProductionDto> onlineDailyMilkResult = null;
            if (await EnsureSessionClient())
                onlineDailyMilkResult = await _morpheusApiClient.Herd.GetCowDailyMilkAsync(dairyId, cowId);
            if (onlineDailyMilkResult?.HttpStatusCode == HttpStatusCode.NotFound)
                return new QueryResult<DailyMilkProduction>(null, true);

            var isOnlineData = onlineDailyMilkResult?.IsSuccessResult == true;
            var cowDailyMilk = isOnlineData
                ? onlineDailyMilkResult.SuccessValue
                : _localStorage.Herd.GetDailyMilkProduction(cowId);
            if (cowDailyMilk == null)
                return null;
            return new QueryResult<DailyMilkProduction>(cowDailyMilk?.ToDailyMilkProduction(), isOnlineData);
        }

        /// <summary>
        /// Checks queued item changes first, sent or not. It takes the first entry of this dairy
        /// whose item number is one of the scannable id items and whose value's string equals
        /// electronicId. A newly assigned tag therefore resolves before the local herd knows it.
        /// Otherwise it uses the local herd lookup.
        /// </summary>
        public async Task<ulong> FetchCowIdByElectronicIdAsync(string electronicId, ulong dairyId, List<int> scannableIdsItems)
        {
            var itemChange = _dbContext.ItemChangeDataQueue?.FindAll().Where(i =>
                    i.DairyId == dairyId && scannableIdsItems.Any(y => y == i.ItemNumber)).FirstOrDefault(x =>
                    x.Value?.ToString() == electronicId);
            
            if(itemChange != null)
                return itemChange.CowId;

            // Task.FromResult wraps a synchronous lookup, so this branch completes without any
            // real asynchronous work.
            return await Task.FromResult(_localStorage.Herd.GetCowIdByEletronicId(electronicId));
        }

        /// <summary>
        /// Returns the definitions list held by local storage directly, not a copy.
        /// </summary>
        public IList<CowItemDefinition> GetCowItemsDefinitionAsync()
        {
            return _localStorage.Herd.ItemsDefinition;
        }

        /// <summary>
        /// Returns the stored items only, without the queued changes that GetItemsFromLocalStorage
        /// overlays.
        /// </summary>
        public IList<CowItem> GetCowItemsFromLocalStorage(ulong cowId)
        {
            return _localStorage.Herd.GetCowItems(cowId).Select(i => i.ToCowItem()).ToList();
        }

        /// <summary>
        /// Follows the same rule as FetchCowCardAsync: online items when the call succeeds with a
        /// non-empty list, otherwise local items with queued changes overlaid and filtered to ids.
        /// For ids [3,7], only items 3 and 7 are kept from the local list.
        /// </summary>
        public async Task<IList<CowItem>> GetSpecificItemsAsync(ulong dairyId, ulong cowId, int[] ids)
        {
            var onlineItemsResult = await CallApi(() => _morpheusApiClient.Herd.GetCowItemsAsync(dairyId, cowId, ids));
            var isOnlineData = onlineItemsResult?.IsSuccessResult == true;
            var cowItems = (isOnlineData && onlineItemsResult.SuccessValue?.Items.Count > 0)
                ? onlineItemsResult.SuccessValue.Items
                : GetItemsFromLocalStorage(cowId).Where(i => ids.Contains(i.ItemNumber)).ToList();
            if (cowItems == null)
                return null;
            return cowItems.Select(i => i.ToCowItem()).ToList();
        }

        /// <summary>
        /// Reads only local data with queued changes overlaid. Null when the cow has no item with
        /// this number.
        /// </summary>
        public CowItem GetSpecificItemAsync(ulong dairyId, ulong cowId, int id)
        {
            var d = GetItemsFromLocalStorage(cowId).FirstOrDefault(i => i.ItemNumber == id)?.ToCowItem();
            return d;
        }

        /// <summary>
        /// Local lookup by dairy cow id. Null when the cow is not stored.
        /// </summary>
        public Cow GetCow(ulong dairyCowId)
        {
            return _localStorage.Herd.GetCow(dairyCowId)?.ToCow();
        }

        /// <summary>
        /// Synchronous local lookup by cow number, where 0 means no cow and returns null without a
        /// lookup. It passes the int number, not a dairy cow id.
        /// </summary>
        public Cow FetchCowByNumberAsync(int cowNumber)
        {
            if (cowNumber == 0)
                return null;
            else
                return _localStorage.Herd.GetCow(cowNumber)?.ToCow();
        }

        /// <summary>
        /// No local fallback: a failed call yields an empty string rather than null.
        /// </summary>
        public async Task<string> GetNextCowNumberAsync(ulong dairyId)
        {
            RestResult<CowNumberDto> onlineNextCowNumberResult = await CallApi(() => _morpheusApiClient.Herd.GetNextCowNumberAsync(dairyId));

            return onlineNextCowNumberResult?.IsSuccessResult == true ? onlineNextCowNumberResult.SuccessValue.CowNumber.ToString() : string.Empty;
        }

        public IList<ItemEntryDefinition> LoadItemsDefinitions()
        {
            // ToList gives the caller its own list of the stored definitions.
            return _localStorage.Herd.ItemEntryDefinitions.ToList();
        }

        /// <summary>
        /// Online definition for one item number, otherwise the first local definition with that
        /// number. Null when neither has it.
        /// </summary>
        public async Task<ItemEntryDefinition> LoadItemDefinitionsByItemId(ulong dairyId, int itemNumber)
        {
            RestResult<ItemEntryDefinitionDto> onlineItemDefinitions
                = await CallApi(() => _morpheusApiClient.DairyConfigs.GetItemEntryDefinition(dairyId, itemNumber));

            return (onlineItemDefinitions?.IsSuccessResult == true)
                ? onlineItemDefinitions.SuccessValue.ToItemEntryDefinition()
                : _localStorage.Herd.ItemEntryDefinitions.FirstOrDefault(x => x.ItemNumber == itemNumber);
        }

        /// <summary>
        /// Source farms come from the backend on success, otherwise from local storage. Null when
        /// the chosen source has none.
        /// </summary>
        public async Task<QueryResult<IList<SourceFarm>>> FetchSourceFarmsAsync(ulong dairyId)
        {
            RestResult<CollectionDto<SourceFarmDto>> onlineSFResult
                = await CallApi(() => _morpheusApiClient.SourceFarms.GetSourceFarmsAsync(dairyId));

            var isOnlineData = onlineSFResult?.IsSuccessResult == true;

            var sourceFarms = isOnlineData
                ? onlineSFResult.SuccessValue.Items
                : _localStorage.Herd.GetSourceFarms();

            if (sourceFarms == null)
                return null;

            return new QueryResult<IList<SourceFarm>>(sourceFarms.Select(e => e.ToSourceFarm()).ToList(), isOnlineData);
        }

        /// <summary>
        /// Reads the overhead items online on each call and keeps only the assignable ids. If the
        /// call succeeds but holds no list, the result is empty and the local list is not used. The
        /// result is never null.
        /// </summary>
        public async Task<IList<int>> GetAssignableIdsItemsAsync(ulong dairyId)
        {
            RestResult<OverheadItemsDto> onlineOverheadItemsResult =
                await CallApi(() => _morpheusApiClient?.OverheadItems?.GetOverheadItemsAsync(dairyId));

            var isOnlineData = onlineOverheadItemsResult?.IsSuccessResult == true;

            var overheadItemsList = isOnlineData
                ? onlineOverheadItemsResult.SuccessValue?.AssignableIds?.ToList()
                : _localStorage.Herd.OverheadItems?.AssignableIds;

            return overheadItemsList ?? new List<int>();
        }

        /// <summary>
        /// Same rule as the assignable ids but for scannable ids. GetAndVerifyCowAsyncV2 relies on
        /// it to match electronic ids.
        /// </summary>
        public async Task<IList<int>> GetScannableIdsItemsAsync(ulong dairyId)
        {
            RestResult<OverheadItemsDto> onlineOverheadItemsResult =
                await CallApi(() => _morpheusApiClient.OverheadItems.GetOverheadItemsAsync(dairyId));

            var isOnlineData = onlineOverheadItemsResult?.IsSuccessResult == true;

            var overheadItemsList = isOnlineData
                ? onlineOverheadItemsResult.SuccessValue?.ScannableIds?.ToList()
                : _localStorage.Herd.OverheadItems?.ScannableIds;

            return overheadItemsList ?? new List<int>();
        }

        /// <summary>
        /// Quarter names follow the same rule: online list on success, local list otherwise, and an
        /// empty list instead of null.
        /// </summary>
        public async Task<IList<string>> GetQuartersAsync(ulong dairyId)
        {
            RestResult<OverheadItemsDto> onlineOverheadItemsResult =
                await CallApi(() => _morpheusApiClient.OverheadItems.GetOverheadItemsAsync(dairyId));

            var isOnlineData = onlineOverheadItemsResult?.IsSuccessResult == true;

            var overheadItemsList = isOnlineData
                ? onlineOverheadItemsResult.SuccessValue?.Quarters?.ToList()
                : _localStorage.Herd.OverheadItems?.Quarters;

            return overheadItemsList ?? new List<string>();
        }

        /// <summary>
        /// Online only: it searches active animals of the given identity property and optional
        /// animal type on one page of int.MaxValue. It returns null when the call fails and an
        /// empty list when a successful answer carries no items.
        /// </summary>
        public async Task<IList<CowIndex>> FindCowsByDairyCowIdentity(ulong dairyID, string find, DairyCowIdentityProperty dairyCowIdentityProperty,
          AnimalType? animalType = null)
        {
            var onlineFindCowsResult = await _morpheusApiClient.Herd.SearchDairyCowsAsync(dairyID, new DairyCowIdentitySearchDto()
            {
                Find = find,
                AnimalType = animalType,
                SearchProperty = dairyCowIdentityProperty,
                Statuses = new List<DairyCowHerdStatus>()
                {
                    DairyCowHerdStatus.Active
                }
            }, int.MaxValue);
            
            if(!onlineFindCowsResult.IsSuccessResult)
                return null;

            return onlineFindCowsResult.SuccessValue?.Items?.Select(a => a.ToCowIndex()).ToList() ?? new List<CowIndex>();
        }

        /// <summary>
        /// Batch form of SetCowItemAsync. Every change is queued first, replacing earlier entries
        /// with the same key, and then all of them are sent in one request. Offline returns true. A
        /// failed request returns false and leaves every entry pending, while success marks them
        /// all as sent.
        /// </summary>
        public async Task<bool> SetCowItemsAsync(ulong dairyId, ulong cowId, IList<ItemChangeData> itemsChangeData)
        {
            foreach (var itemChangeData in itemsChangeData)
            {
                //first delete from the queue
                _dbContext.ItemChangeDataQueue.DeleteMany(wl => (wl.ItemNumber == itemChangeData.ItemNumber &&
                                                             wl.CowId == itemChangeData.CowId &&
                                                             wl.DairyId == itemChangeData.DairyId));
                //then insert it
                _dbContext.ItemChangeDataQueue.Insert(itemChangeData);
            }
            //we need to check network connection at the end, because even if there is not network connection, we
            //still want to update the data in localstorage
            if (!_networkHelper.IsInternetConnectionAvailable)
                return true;

            //attempt to send it
            var itemParam = new ItemsChangeDataDto
            {
                Items = itemsChangeData.Select(x => x.ToItemChangeDataDto()).ToList()
            };
            RestResult<bool> itemsSent = await CallApi(() => _morpheusApiClient.Items
                .SetItemsAsync(dairyId, cowId, itemParam));
            // A failure here leaves all queued entries unsent, so the queue senders retry them
            // later.
            if (!itemsSent.IsSuccessResult)
                return false;


            //success, mark this data as already sent
            foreach (var itemChangeData in itemsChangeData)
            {
                // All entries of the batch get their flag and timestamp only after the single
                // request succeeds.
                itemChangeData.AlreadySent = true;
                itemChangeData.ShippingDate = DateTimeOffset.UtcNow;
                _dbContext.ItemChangeDataQueue.DeleteMany(wl => (wl.ItemNumber == itemChangeData.ItemNumber &&
                                                             wl.CowId == itemChangeData.CowId &&
                                                             wl.DairyId == itemChangeData.DairyId));
                _dbContext.ItemChangeDataQueue.Insert(itemChangeData);
            }
            return true;
        }

        /// <summary>
        /// Stored items of the cow with queued changes applied, sent or not. The changes are
        /// matched on CowId alone, without the dairy. A change whose item the cow does not have is
        /// skipped, not added. For example, stored item 12 with value A and a queued change of item
        /// 12 to B returns item 12 with B.
        /// </summary>
        private IList<CowItemDto> GetItemsFromLocalStorage(ulong cowId)
        {
            var cowItemsDtos = _localStorage.Herd.GetCowItems(cowId);
            // With several queued entries for one item number, for example from different dairies,
            // the one that comes last in FindAll order is applied last and wins.
            var itemChanges = _dbContext.ItemChangeDataQueue.FindAll().Where(x => x.CowId == cowId).ToList();
            foreach (var itemChange in itemChanges)
            {
                var itemDto = cowItemsDtos.FirstOrDefault(x => x.ItemNumber == itemChange.ItemNumber);
                if (itemDto is null)
                {
                    continue;
                }
                else
                {
                    itemDto.Value = itemChange.Value;
                    // Date values get a null DisplayValue. Other types use the change's display
                    // text, with an empty string when it is null.
                    itemDto.DisplayValue = itemChange.ValueType != ItemValueType.Date
                        ? itemChange.DisplayValue?.ToString() ?? string.Empty
                        : null;
                }
            }
            return cowItemsDtos;
        }

        /// <summary>
        /// Set when the herd's lookup data has to be loaded again before the next cow is read;
        /// the reader clears it once it has read the cow.
        /// </summary>
        public bool IsLuidData { get; set; }

        /// <summary>
        /// Whether the local herd holds any cow of the dairy.
        /// </summary>
        public Task<bool> HaveInventoryCows(ulong dairyId) =>
            Task.FromResult(_localStorage.Herd?.Dairy?.Id == dairyId && _localStorage.Herd.CowIndex?.Count > 0);

        /// <summary>
        /// Whether herd changes made on the phone (items, edits, added animals) wait to be sent.
        /// </summary>
        public Task<bool> HaveUpdatesHerd(ulong dairyId) =>
            Task.FromResult(_dbContext.ItemChangeDataQueue.Count() > 0 || _dbContext.DairyCowsCreatedQueue.Count() > 0);

        /// <summary>
        /// Sends the herd changes made on the phone: item values, item edits and added animals.
        /// </summary>
        public async Task UpdateHerdAsync(ulong dairyId)
        {
            // Runs the three queue senders in turn: plain item changes, then item edits, then
            // created cows. Each one checks the connection itself and returns early when offline.
            await SendCowItemQueueAsync(dairyId);
            await SendCowItemEditionQueueAsync(dairyId);
            await SendDairyCowsCreatedQueueAsync(dairyId);
        }

        /// <summary>
        /// The cow (the known copy, or else read from the backend) when the electronic id read is
        /// one of its scannable ids; null otherwise.
        /// </summary>
        public async Task<Cow> GetAndVerifyCowAsyncV2(ulong dairyId, ulong cowId, Cow knownCow, string electronicId)
        {
            // A known cow skips the fetch. A null result means the cow could not be found, so
            // there is nothing to verify.
            var cow = knownCow ?? await FetchCowAsync(dairyId, cowId);
            if (cow == null) return null;
            // The scannable id item numbers narrow which queued changes
            // FetchCowIdByElectronicIdAsync compares with the electronic id.
            var scannableIds = (await GetScannableIdsItemsAsync(dairyId))?.ToList() ?? new List<int>();
            // The cow is returned only when the electronic id resolves to this cowId. For example,
            // if the tag resolves to 42 and cowId is 42 the cow comes back, and if it resolves to
            // 7 the result is null.
            return await FetchCowIdByElectronicIdAsync(electronicId, dairyId, scannableIds) == cowId ? cow : null;
        }

        /// <summary>
        /// The cow with this number in the local herd.
        /// </summary>
        public Cow GetCow(ulong dairyId, int cowNumber, DateTimeOffset at) => FetchCowByNumberAsync(cowNumber);

        /// <summary>
        /// The cow's value of the dairy's first identity item, or its number when it has none.
        /// </summary>
        public string GetIdentifierValue(ulong dairyCowId)
        {
            // Uses the first identity filter of the local herd. A missing herd or filter list
            // gives null, which leads straight to the cow-number fallback.
            var identity = _localStorage.Herd?.DairyCowIdentityFilters?.FirstOrDefault();
            // Reads the stored items without the queued overlay, so an identity value changed on
            // the phone but not yet stored shows its old value.
            var value = identity == null ? null : GetCowItemsFromLocalStorage(dairyCowId)?.FirstOrDefault(i => i.ItemNumber == identity.ItemNumber)?.Value?.ToString();
            // Falls back to the cow number from the local index. The result is null when the cow
            // is missing there too.
            return value ?? GetCowFromIndex(dairyCowId)?.CowNumber.ToString();
        }
    }
}
