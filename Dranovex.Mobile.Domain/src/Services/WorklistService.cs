/*
 * Keeps a local LiteDB cache of a dairy's worklists, the cows on them and the changes recorded
 * against those cows, and syncs that cache with the backend API. Read methods only query local
 * collections. Fetch and Load methods check the network first, download, and then replace the
 * matching stored records by deleting before inserting. A change starts as a HerdChangeUpsert in
 * WorklistChangeQueue. ProcessChangeQueue posts it, saves the resulting status back on the queue
 * entry and inserts a HerdChange into WorklistChanges; CloseOpenWorklistChanges later moves those
 * to Approved or Updated. Per-cow event details wait in VetlistEventChangeQueue and are copied
 * into a change's ChangeData when it is sent.
 */
using LiteDB;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Api.Client;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Mobile.Data.Context;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Data.Extensions;
using Dranovex.Mobile.Domain.LocalStorage;
using Dranovex.Mobile.Domain.Mapper;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Domain.Services.RequestHandler;
using Dranovex.Mobile.Infrastructure.Network;
using Dranovex.Models.Herd;
using Dranovex.Models.Herd.DataEntry;
using WorklistType = Dranovex.Mobile.Data.Entities.WorklistType;
using ChangeStatus = Dranovex.Mobile.Data.Entities.ChangeStatus;
namespace Dranovex.Mobile.Domain.Services
{
    /// <summary>
    /// Remote calls go through CallApi or EnsureSessionClient from ServiceBase, and every caller
    /// treats a null result from CallApi as a failure. Results are mapped to local entities through
    /// the static Mapper.Mapper before they are stored.
    /// </summary>
    public class WorklistService : ServiceBase, IWorklistService
    {
        /// <summary>
        /// Every read and write in this service goes through these LiteDB collections, and none of
        /// the multi-step updates below run inside a transaction.
        /// </summary>
        private readonly LocalDbContext _dbContext;
        /// <summary>
        /// Checked before remote work. When offline, methods return early with false, null or an
        /// empty status, and the cache is left as it was.
        /// </summary>
        private readonly INetworkHelperProxy _networkHelper;
        private readonly IMorpheusApiClient _morpheusApiClient;
        private readonly ISessionManager _sessionManager;
        /// <summary>
        /// Used only by GetTaskAsync, which looks up the stored cow for each task it maps.
        /// </summary>
        private readonly ILocalStorage _localStorage;

        public WorklistService(ILocalStorage localStorage, LocalDbContext dbContext, INetworkHelperProxy networkHelper, IMorpheusApiClient morpheusApiClient, ISessionManager sessionManager, MorpheusAuthenticationHelper morpheusAuthenticationHelper, IRequestHandler requestHandler) : base(morpheusAuthenticationHelper, requestHandler)
        {
            _localStorage = localStorage;
            _dbContext = dbContext;
            _networkHelper = networkHelper;
            _morpheusApiClient = morpheusApiClient;
            _sessionManager = sessionManager;
        }

        public async Task<IList<HerdOpenWorklist>> GetOpenWorklistsAsync(ulong dairyId)
        {
            // The collection is already chosen per dairy, but the DairyId filter is still applied
            // in memory after FindAll. Skip(0) and Take(int.MaxValue) leave the sequence
            // unchanged. Only FetchOpenWorklistsAsync fills this cache.
            List<HerdOpenWorklist> worklists = _dbContext.GetOpenWorklists(dairyId).FindAll().Where(w => w.DairyId == dairyId).Skip(0).Take(int.MaxValue).ToList();
            // Nothing here is awaited; Task.FromResult only wraps the in-memory list to fit the
            // async signature.
            return await Task.FromResult(worklists);
        }

        /// <summary>
        /// Read and set by the queue-wide ProcessChangeQueue overload only. A second call that
        /// starts while one is running returns at once instead of sending the queue twice.
        /// </summary>
        private bool processing = false;

        /// <summary>
        /// Serves both as the monitor object and as the list of cow ids whose change is being sent
        /// right now. A cow id in this list makes the other send loop skip that cow's entry.
        /// </summary>
        private List<ulong?> _lock = new List<ulong?>();

        /// <summary>
        /// Returns the first queued event change that matches cow, dairy, user, worklist and event
        /// code, or null. All entries are loaded and filtered in memory.
        /// </summary>
        public EventChangeDataVetlist GetEventChange(ulong dairyCowId, ulong dairyId, ulong userId, ulong worlistId,int eventCode)
        {
            return _dbContext.VetlistEventChangeQueue.FindAll().FirstOrDefault(x => x.DairyCowId == dairyCowId && x.DairyId == dairyId && x.UserId == userId && x.WorklistId == worlistId && x.EventCode == eventCode);    
        }
        /// <summary>
        /// All event changes one user recorded for one cow on one worklist. ProcessChangeQueue and
        /// PushPendingEvents serialize these into a change's ChangeData.
        /// </summary>
        public List<EventChangeDataVetlist> GetEventChanges(ulong dairyCowId, ulong dairyId, ulong userId, ulong worlistId)
        {
            return _dbContext.VetlistEventChangeQueue.FindAll().Where(x => x.DairyCowId == dairyCowId && x.DairyId == dairyId && x.WorklistId == worlistId && x.UserId == userId).ToList();    
        }

        /// <summary>
        /// Same as the overload above, but for every cow on the worklist.
        /// </summary>
        public List<EventChangeDataVetlist> GetEventChanges(ulong dairyId, ulong userId, ulong worlistId)
        {
            return _dbContext.VetlistEventChangeQueue.FindAll().Where(x => x.DairyId == dairyId  && x.WorklistId == worlistId && x.UserId == userId).ToList();    
        }
        /// <summary>
        /// Keeps one entry per cow, dairy, user and event code by deleting before inserting. The
        /// delete ignores WorklistId, so adding event code 7 for a cow on worklist B also removes
        /// code 7 queued for her on worklist A. Returns true unless the database call throws.
        /// </summary>
        public bool AddEventChange(EventChangeDataVetlist eventChange)
        {

            _dbContext.VetlistEventChangeQueue.DeleteMany(wl => wl.DairyCowId == eventChange.DairyCowId && wl.DairyId == eventChange.DairyId && wl.UserId == eventChange.UserId && wl.EventCode == eventChange.EventCode);
            var result = _dbContext.VetlistEventChangeQueue.Insert(eventChange);

            return true;
        }

        /// <summary>
        /// Deletes by the same key as AddEventChange: the worklist and every other field of the
        /// argument are ignored. Returns true whether or not anything matched.
        /// </summary>
        public bool RemoveEventChange(EventChangeDataVetlist eventChange)
        {
            _dbContext.VetlistEventChangeQueue.DeleteMany(wl => wl.DairyCowId == eventChange.DairyCowId && wl.DairyId == eventChange.DairyId && wl.UserId == eventChange.UserId && wl.EventCode == eventChange.EventCode);
            return true;
        }

        /// <summary>
        /// Refreshes the cached open-worklist summary for one dairy. When offline or when the call
        /// fails, the stored summary is left untouched.
        /// </summary>
        public async Task FetchOpenWorklistsAsync(ulong dairyId)
        {
            if (_networkHelper.IsInternetConnectionAvailable is false) return;

            var worklists = await CallApi(() => _morpheusApiClient.AnimalTasks.GetWorkSummaryAsync(dairyId));

            if (worklists?.IsSuccessResult != true)
                return;

            // Keeps the Hospital, Veterinary, Vaccinations, Health, Reproduction and Custom list types
            // from the server summary; every other list type is neither cached nor shown as open. If the
            // API call succeeds but returns no Items, this yields null and the later Insert(0, …)
            // and Select calls throw.
            var openWorklists = worklists.SuccessValue?.Items?.Where(x =>
                 x.ListType is Dranovex.Models.Herd.WorklistType.Hospital or Dranovex.Models.Herd.WorklistType.Veterinary
                 || x.ListType is Dranovex.Models.Herd.WorklistType.Vaccinations or Dranovex.Models.Herd.WorklistType.Health or Dranovex.Models.Herd.WorklistType.Reproduction
                 || x.ListType == Dranovex.Models.Herd.WorklistType.Custom).ToList();

            var deleteIds = new List<ulong>();

            // A cached id is dropped when the server still lists it, because a fresh copy is
            // inserted below, or when it has no Open or Failed local change. Example: cached ids
            // 5, 7 and 9, the server returns 5, list 7 has one Open change and 9 has none; 5 and 9
            // are deleted, 7 is kept, and 5 is inserted again.
            _dbContext.GetOpenWorklists(dairyId).FindAll().Select(i => i.Id).ToList().ForEach(id =>
            {
                // The server id list is rebuilt for every cached id; the result is the same each
                // time.
                if (openWorklists.Select(i => i.Id).ToList().Contains(id) || !GetWorklistChanges(dairyId, id, new List<ChangeStatus> { ChangeStatus.Open, ChangeStatus.Failed }).Any())
                    deleteIds.Add(id);
            });
            if (worklists.SuccessValue?.Tasks?.DoneTasks > 0 || worklists.SuccessValue?.Tasks?.TodoTasks > 0)
            {
                HerdOpenWorklistDto todayTasks = new HerdOpenWorklistDto()
                {
                    DairyId = dairyId,
                    CreatedAt = DateTimeOffset.Now,
                    UpdatedAt = DateTimeOffset.Now,
                    ListStatus = WorklistStatus.Todo,
                    ListType = Dranovex.Models.Herd.WorklistType.Todo,
                    TodoCount = worklists.SuccessValue.Tasks.TotalTasks,
                    ClosedChangeCount = worklists.SuccessValue.Tasks.DoneTasks,
                    ListDate = DateTimeOffset.Now
                };

                // Placed first in the list handed to Insert below.
                openWorklists.Insert(0, todayTasks);
            }
            // Every cached id that the server returned is in deleteIds, so the Insert below never
            // meets a stored copy of a server list it is inserting.
            _dbContext.GetOpenWorklists(dairyId).DeleteMany(x => deleteIds.Contains(x.Id));
            _dbContext.GetOpenWorklists(dairyId).Insert(openWorklists.Select(wl => Mapper.Mapper.ToHerdOpenWorklist(wl)));
        }

        /// <summary>
        /// Reads the full worklist stored by GetWorklistAsync, or null when it has not been
        /// downloaded.
        /// </summary>
        public async Task<HerdWorklist> GetWorklist(ulong dairyId, ulong worklistId)
        {
            var worklist = _dbContext.Worklists.Find(wl => wl.Id == worklistId && wl.DairyId == dairyId);
            return await Task.FromResult(worklist.FirstOrDefault());

        }

        /// <summary>
        /// Same as GetWorklist, but the stored ListDate must also match the given date exactly.
        /// </summary>
        public async Task<HerdWorklist> GetWorklistByDate(ulong dairyId, ulong worklistId, DateTimeOffset date)
        {
            var worklist = _dbContext.Worklists.Find(wl => wl.Id == worklistId && wl.DairyId == dairyId && wl.ListDate == date);
            return await Task.FromResult(worklist.FirstOrDefault());
        }

        public async Task<bool> FetchList(ulong dairyId, WorklistType worklistType, ulong worklistId)
        {
            if (_networkHelper.IsInternetConnectionAvailable is false) return false;

            switch (worklistType)
            {
                case WorklistType.Todo:
                {
                    return await GetTaskAsync(dairyId);
                }
                default:
                {
                    return await UpdatingWorklist(() => GetWorklistAsync(dairyId, worklistId));
                }
            }
        }

        /// <summary>
        /// Offline check in front of LoadResponsiblesAsync, which replaces the dairy's stored
        /// responsibles.
        /// </summary>
        public async Task<bool> LoadResponsibles(ulong dairyId)
        {
            if (_networkHelper.IsInternetConnectionAvailable is false) return false;

            return await LoadResponsiblesAsync(dairyId);
        }

        /// <summary>
        /// Offline check in front of LoadProtocolPlansAsync, which replaces the dairy's stored
        /// protocol plans.
        /// </summary>
        public async Task<bool> LoadProtocolPlans(ulong dairyId)
        {
            if (_networkHelper.IsInternetConnectionAvailable is false) return false;

            return await LoadProtocolPlansAsync(dairyId);
        }
        /// <summary>
        /// Adds a cow only when the worklist is stored and holds no cow with the same DairyCowId.
        /// An existing entry is left as it is; UpdateWorklistCowAsync replaces one.
        /// </summary>
        public async Task InsertWorklistCowAsync(WorklistCow cowToAdd, ulong dairyId, ulong worklistId)
        {
            var worklist = await GetWorklist(dairyId, worklistId);

            if (worklist == null) return;

            var cow = worklist.DairyCows.FirstOrDefault(c => c.DairyCowId == cowToAdd.DairyCowId);

            if (cow != null) return;

            var index = worklist.DairyCows.IndexOf(cow);

            if (index != -1) return;

            worklist.DairyCows.Add(cowToAdd);
            // The whole worklist document, with its cow list, is written back.
            _dbContext.Worklists.Update(worklist);
        }

        /// <summary>
        /// Replaces a stored cow entry in place. It does nothing when the worklist is not stored or
        /// when no cow has that DairyCowId.
        /// </summary>
        public async Task UpdateWorklistCowAsync(WorklistCow updatedCow, ulong dairyId, ulong worklistId)
        {
            var worklist = await GetWorklist(dairyId, worklistId);

            if (worklist == null) return;

            var cow = worklist.DairyCows.FirstOrDefault(c => c.DairyCowId == updatedCow.DairyCowId);

            if (cow == null) return;

            var index = worklist.DairyCows.IndexOf(cow);

            if (index == -1) return;

            // Writing by index keeps the cow in the same position in the list.
            worklist.DairyCows[index] = updatedCow;
            _dbContext.Worklists.Update(worklist);
        }

        /// <summary>
        /// Both offline and a failed call return the mapping of a new empty HerdWorklistStatusDto,
        /// not null.
        /// </summary>
        public async Task<HerdWorklistStatus> GetWorklistStatusAsync(ulong dairyId, ulong worklistId)
        {
            if (_networkHelper.IsInternetConnectionAvailable is false) return Mapper.Mapper.ToHerdWorklistStatus(new HerdWorklistStatusDto());

            var status = await CallApi(() => _morpheusApiClient.Worklists.GetWorklistStatusAsync(dairyId, worklistId));
            return status?.IsSuccessResult == true ? Mapper.Mapper.ToHerdWorklistStatus(status.SuccessValue) : Mapper.Mapper.ToHerdWorklistStatus(new HerdWorklistStatusDto());
        }

        /// <summary>
        /// Null means the server state is unknown: offline, no result, or a failure other than 404.
        /// A 404 gives an empty list, meaning the server has no changes for this worklist.
        /// ReconcileWorklistChangesAsync skips its work on null but reconciles against an empty
        /// list.
        /// </summary>
        public async Task<IList<HerdChange>> GetWorklistChangesAsync(ulong dairyId, ulong worklistId)
        {
            if (_networkHelper.IsInternetConnectionAvailable is false) return null;

            var changes = await CallApi(() => _morpheusApiClient.Worklists.GetWorklistChangesAsync(dairyId, worklistId));

            if (changes == null) return null;

            if (!changes.IsSuccessResult && changes.HttpStatusCode != System.Net.HttpStatusCode.NotFound) return null;
            else if (!changes.IsSuccessResult && changes.HttpStatusCode == System.Net.HttpStatusCode.NotFound) return new List<HerdChange>();

            // On success, Items is read without a null check.
            var result = changes.SuccessValue.Items.Select(c => Mapper.Mapper.ToHerdChange(c)).ToList();
            return result;
        }

        /// <summary>
        /// Merges the server's changes into WorklistChanges. First, local Open changes for cows the
        /// server has no change for are deleted. Then server changes for cows with a live Approved
        /// or Pending local change are skipped, those matching a Failed, Updated or Open local
        /// change overwrite it, and the rest are inserted. Any exception is swallowed, so steps
        /// already done are kept.
        /// </summary>
        public async Task ReconcileWorklistChangesAsync(ulong dairyId, ulong worklistId, ulong userId, HerdWorklist herdWorklist)
        {
            try
            {
                //Get all non deleted remote and local worklist changes and reconcile.
                if (_networkHelper.IsInternetConnectionAvailable)
                {
                    IList<HerdChange> remoteChanges = await GetWorklistChangesAsync(dairyId, worklistId);

                    if (remoteChanges != null)
                    {
                        var localClosedChanges = GetWorklistChanges(dairyId, worklistId, new List<ChangeStatus> { ChangeStatus.Approved, ChangeStatus.Pending });

                        if (herdWorklist != null)
                        {
                            // Only runs with a worklist, because the pen numbers of inserted
                            // changes are looked up among its cows.
                            List<HerdChange> changesToInsert = new();
                            var localChangesToUpdate = GetWorklistChanges(dairyId, worklistId, new List<ChangeStatus> { ChangeStatus.Failed, ChangeStatus.Updated, ChangeStatus.Open });
                            // Only Open changes are candidates for deletion; Failed and Updated
                            // changes stay even when the server lacks them.
                            var changesToUpdate = localChangesToUpdate.Where(c => c.ChangeStatus == ChangeStatus.Open).ToList();

                            for (int i = 0; i < changesToUpdate.Count; i++)
                            {
                                // Example: local Open changes for cows 11 and 12, and the server
                                // has one for cow 11 only; cow 12's change is deleted on the
                                // server and flagged here. With an empty remote list after a 404,
                                // every Open change with a cow id is deleted. Changes with no cow
                                // id are skipped.
                                if (changesToUpdate[i].DairyCowId != null && !remoteChanges.Any(c => c.DairyCowId == changesToUpdate[i].DairyCowId))
                                    await DeleteOpenWorklistChange(changesToUpdate[i].DairyId, changesToUpdate[i].HerdWorklistId, (ulong)changesToUpdate[i].DairyCowId);
                            }

                            if (remoteChanges.Any())
                                for (int i = 0; i < remoteChanges.Count; i++)
                                {
                                    // Matched by dairy, worklist and cow. A local change the user
                                    // has already closed wins over the server's copy.
                                    if (localClosedChanges.Any(l => l.DairyId == remoteChanges[i].DairyId && l.HerdWorklistId == remoteChanges[i].HerdWorklistId && l.DairyCowId == remoteChanges[i].DairyCowId && !l.IsDeleted))
                                        continue;
                                    else
                                    {
                                        // Changes deleted above belong to cows absent from
                                        // remoteChanges, so none of them can match here.
                                        HerdChange update = localChangesToUpdate.FirstOrDefault(f => f.DairyId == remoteChanges[i].DairyId && f.HerdWorklistId == remoteChanges[i].HerdWorklistId && f.DairyCowId == remoteChanges[i].DairyCowId);

                                        if (update != null)
                                        {
                                            // Only the status and data come from the server; other
                                            // local fields, such as the pen number, are kept when
                                            // the change is saved.
                                            update.ChangeStatus = remoteChanges[i].ChangeStatus;
                                            update.ChangeData = remoteChanges[i].ChangeData;

                                            _dbContext.WorklistChanges.Update(update);
                                        }
                                        else
                                        {
                                            // Pen number 0 is used when the cow is not in the
                                            // stored worklist.
                                            remoteChanges[i].PenNumber = herdWorklist.DairyCows.FirstOrDefault(c => c.DairyCowId == remoteChanges[i].DairyCowId)?.PenNumber ?? 0;

                                            changesToInsert.Add(remoteChanges[i]);
                                        }
                                    }
                                }

                            if (changesToInsert.Any())
                            {
                                _dbContext.WorklistChanges.Insert(changesToInsert);

                                // Queue entries still waiting (Queued or Rejected) for a cow that
                                // now has a server change are flagged deleted, so they are not
                                // sent a second time.
                                var queuedChanges = GetQueuedWorklistChanges(dairyId, worklistId);

                                if (queuedChanges.Any())
                                {
                                    for (int i = 0; i < queuedChanges.Count; i++)
                                    {
                                        if (queuedChanges[i].DairyCowId != null && changesToInsert.Any(c => c.DairyCowId == queuedChanges[i].DairyCowId))
                                            DeleteQueuedWorklistChange(queuedChanges[i].DairyId, queuedChanges[i].WorklistId, (ulong)queuedChanges[i].DairyCowId);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces any queue entry with the same cow, dairy, worklist and pen, whatever its
        /// status, then inserts the new one. The lock keeps the delete and insert from interleaving
        /// with RemoveWorklistChange and with the cow-id bookkeeping in ProcessChangeQueue. Returns
        /// true unless the database call throws.
        /// </summary>
        public bool QueueWorklistChange(HerdChangeUpsert herdChange)
        {
            lock (_lock)
            {
                _dbContext.WorklistChangeQueue.DeleteMany(wl => wl.DairyCowId == herdChange.DairyCowId && wl.DairyId == herdChange.DairyId && wl.WorklistId == herdChange.WorklistId && wl.PenId == herdChange.PenId);
                _dbContext.WorklistChangeQueue.Insert(herdChange);
            }

            return true;
        }

        /// <summary>
        /// Hard-deletes by the same key as QueueWorklistChange, unlike DeleteQueuedWorklistChange,
        /// which only sets the flag.
        /// </summary>
        public bool RemoveWorklistChange(HerdChangeUpsert herdChange)
        {
            lock (_lock)
            {
                _dbContext.WorklistChangeQueue.DeleteMany(wl => wl.DairyCowId == herdChange.DairyCowId && wl.DairyId == herdChange.DairyId && wl.WorklistId == herdChange.WorklistId && wl.PenId == herdChange.PenId);
            }

            return true;
        }
        /// <summary>
        /// If no session can be had, no server call is made, and the server result is not checked
        /// either way. The local change is flagged deleted regardless. An Open change flagged here
        /// is picked up by SendDeletedAnimalsQueued on the next queue-wide pass, which deletes it
        /// on the server and then removes it locally.
        /// </summary>
        public async Task DeleteOpenWorklistChange(ulong dairyId, ulong worklistId, ulong dairyCowId)
        {
            var change = _dbContext.WorklistChanges.FindOne(c => c.DairyId == dairyId && c.HerdWorklistId == worklistId && c.DairyCowId == dairyCowId && !c.IsDeleted);

            if (change == null) return;

            if (await EnsureSessionClient())
                await _morpheusApiClient.Worklists.DeleteWorklistChangeAsync(dairyId, worklistId, change.Id);

            if (change.ChangeData is not null)
                foreach (var item in change.ChangeData?.Events)
                {
                   // Removes by cow, dairy, user and event code, across all worklists.
                   RemoveEventChange(item.DairyCowId, dairyId, item.UserId, item.EventCode);
                }

            change.IsDeleted = true;

            _dbContext.WorklistChanges.Update(change);
        }

        /// <summary>
        /// Soft-deletes one queue entry, the first FindOne returns. Flagged entries are skipped by
        /// both ProcessChangeQueue overloads and by GetQueuedWorklistChanges.
        /// </summary>
        public void DeleteQueuedWorklistChange(ulong dairyId, ulong worklistId, ulong dairyCowId)
        {
            var change = _dbContext.WorklistChangeQueue.FindOne(c => c.DairyId == dairyId && c.WorklistId == worklistId && c.DairyCowId == dairyCowId && !c.IsDeleted);

            if (change == null) return;

            change.IsDeleted = true;

            _dbContext.WorklistChangeQueue.Update(change);
        }

        /// <summary>
        /// Sends one worklist's queue and returns a map from cow id to success; it returns null
        /// when offline or when nothing is due. It selects Queued entries, Rejected ones when
        /// tryAgain is set, and Approved entries of the three event-bearing types, so these are
        /// sent again with their current events on each pass. It filters by worklist id only, not
        /// by dairy, and sends oldest first.
        /// </summary>
        public async Task<Dictionary<ulong, bool>> ProcessChangeQueue(ulong dairyId, ulong worklistId, ulong userId, bool tryAgain = false)
        {
            if (_networkHelper.IsInternetConnectionAvailable is false) return null;

            var changeQueue = _dbContext.WorklistChangeQueue.FindAll().Where(c =>
                   c.WorklistId == worklistId
                && c.IsDeleted is false
                && (c.ChangeStatus == ChangeStatus.Queued
                    || (tryAgain && c.ChangeStatus == ChangeStatus.Rejected)
                    || (c.ChangeType == HerdChangeType.ReproductionData && c.ChangeStatus == ChangeStatus.Approved)
                    || (c.ChangeType == HerdChangeType.AddEvent && c.ChangeStatus == ChangeStatus.Approved)
                    || (c.ChangeType == HerdChangeType.VetList && c.ChangeStatus == ChangeStatus.Approved)))
                .OrderBy(c => c.CreatedAt);

            if (changeQueue.Any() is false) return null;

            Dictionary<ulong, bool> results = new Dictionary<ulong, bool>();

            foreach (var change in changeQueue)
            {
                lock (_lock)
                {
                    // A cow whose change another pass is already sending is skipped, and that cow
                    // is absent from the returned map.
                    if (_lock.Contains(change.DairyCowId))
                    {
                        continue;
                    }
                    else
                    {
                        _lock.Add(change.DairyCowId);
                    }
                }
                // Event-bearing changes are set to Approved before sending, so a failure turns
                // them into Rejected, not Failed. ChangeData is replaced by JSON of the cow's
                // current event changes for this user and worklist. The cast to ulong throws on a
                // null cow id.
                if (change.ChangeType == HerdChangeType.AddEvent || change.ChangeType == HerdChangeType.VetList || change.ChangeType == HerdChangeType.ReproductionData)
                {
                    change.ChangeStatus = ChangeStatus.Approved;

                    var eventsCow = GetEventChanges((ulong)change.DairyCowId, dairyId,userId, change.WorklistId);
                    if (eventsCow.Any())
                        change.ChangeData = JsonConvert.SerializeObject(new EventsChangeData { Events = eventsCow.Select(x=>Mapper.Mapper.ToEventChangeDataVetlist(x)).ToList() });
                }


                var result = await CallApi(() => _morpheusApiClient.Worklists.CreateChangeAsync(dairyId, change.WorklistId, Mapper.Mapper.ToHerdChangeUpsertDto(change)));
                // Success gives Open. On failure, an entry already Rejected becomes Failed and any
                // other entry becomes Rejected. Example: a Queued entry fails and becomes
                // Rejected; a later pass with tryAgain fails again and it becomes Failed, which
                // the query no longer selects.
                change.ChangeStatus = (result?.IsSuccessResult is true) ? ChangeStatus.Open : change.ChangeStatus == ChangeStatus.Rejected ? ChangeStatus.Failed : ChangeStatus.Rejected;

                // A null result, when no session could be had, counts as a failure.
                results.Add((ulong)change.DairyCowId, result?.IsSuccessResult is true);

                // With no result or no payload, only the new status is saved and nothing is added
                // to WorklistChanges.
                if (result?.SuccessValue is null)
                {
                    // The entry stays in the queue with its new status.
                    _dbContext.WorklistChangeQueue.Update(change);
                    _lock.Remove(change.DairyCowId);

                }
                else
                {
                    // The server id kept here is what SendDeletedAnimalsQueued deletes later and
                    // what ExecuteUndoAnimalAction matches queue entries by.
                    change.ChangeId = result.SuccessValue.Id;

                    var r = _dbContext.WorklistChangeQueue.Update(change);

                    _lock.Remove(change.DairyCowId);


                    // A first failure that still carries a payload stores nothing in
                    // WorklistChanges; a retry with tryAgain may still succeed. A second failure
                    // is Failed and goes on to get a local placeholder.
                    if (change.ChangeStatus == ChangeStatus.Rejected)
                    {
                        continue;
                    }

                    // The server's change is stored on success; otherwise GetFailedHerdChange
                    // builds a local record with status Failed.
                    HerdChange herdChangeResult = result.IsSuccessResult ? Mapper.Mapper.ToHerdChange(result.SuccessValue) : GetFailedHerdChange(dairyId, worklistId, userId, change);

                    // The pen number is taken from the queue entry.
                    herdChangeResult.PenNumber = change.PenNumber;
                    
                     // Inserted without checking for an existing change for the same cow.
                     _dbContext.WorklistChanges.Insert(herdChangeResult);
                }
            }

            return results;
        }

        /// <summary>
        /// Only an Open change with isSuccess set becomes Approved. Every other call, including
        /// Failed changes and Open ones without success, sets Updated. Called only from
        /// CloseOpenWorklistChanges.
        /// </summary>
        private void UpdateWorklistChangeStatus(HerdChange change, bool isSuccess = false)
        {
            if (change.ChangeStatus == ChangeStatus.Open & isSuccess)
            {
                change.ChangeStatus = ChangeStatus.Approved;
                _dbContext.WorklistChanges.Update(change);
            }
            else
            {
                change.ChangeStatus = ChangeStatus.Updated;
                _dbContext.WorklistChanges.Update(change);
            }
        }

        /// <summary>
        /// Pushes pending event data of Open changes, asks the server to close the worklist, then
        /// marks Open changes Approved on success and Failed changes Updated in either case.
        /// Returns false when offline or when there is nothing Open or Failed; otherwise it returns
        /// the close call's success.
        /// </summary>
        public async Task<bool> CloseOpenWorklistChanges(ulong dairyId, ulong worklistId)
        {
            if (_networkHelper.IsInternetConnectionAvailable is false) return false;

            var openChanges = _dbContext.WorklistChanges.FindAll().Where(c => c.DairyId == dairyId && c.HerdWorklistId == worklistId && c.IsDeleted is false && c.ChangeStatus == ChangeStatus.Open);
            var failedChanges = _dbContext.WorklistChanges.FindAll().Where(c => c.DairyId == dairyId && c.HerdWorklistId == worklistId && c.IsDeleted is false && c.ChangeStatus == ChangeStatus.Failed);

            foreach (var change in openChanges.ToList())
            {
                // PushPendingEvents returns the negation of the update's success, so the flag
                // stays true only when the server update failed.
                if (change.PendingEvents)
                    change.PendingEvents = await PushPendingEvents(change);
            }

            // Checked after the event push. With neither Open nor Failed changes, no close request
            // is sent.
            if (!openChanges.Any() && !failedChanges.Any()) return false;

            Dranovex.Api.Client.Result.RestResult<bool> result = null;

            // Without a session the result stays null and isSuccess is false, but Failed changes
            // below still become Updated.
            if (await EnsureSessionClient())
                result = await _morpheusApiClient.Worklists.CloseOpenWorklistAsync(dairyId, worklistId);

            bool isSuccess = result?.IsSuccessResult == true;

            if (isSuccess)
            {
                // Enumerating again reloads the changes, so the in-memory PendingEvents values
                // from the loop above are not carried into this update. Each loop reads its list
                // first: LiteDB 5 ends a shared-mode read when a write runs inside it.
                foreach (var open in openChanges.ToList())
                    UpdateWorklistChangeStatus(open, isSuccess);
            }

            // Runs whether or not the close succeeded.
            foreach (var fail in failedChanges.ToList())
                UpdateWorklistChangeStatus(fail);

            return isSuccess;
        }

        /// <summary>
        /// Unlike GetWorklistChanges, this includes changes flagged deleted, and statusList must
        /// not be null because Contains is called on it.
        /// </summary>
        public List<HerdChange> GetUserWorklistChanges(ulong dairyId, ulong worklistId, ulong userId, List<ChangeStatus> statusList)
        {
            return _dbContext.WorklistChanges.FindAll().Where(c => c.DairyId == dairyId && c.HerdWorklistId == worklistId && c.UserId == userId && statusList.Contains(c.ChangeStatus)).ToList();
        }

        /// <summary>
        /// A null statusList means any status. Changes flagged deleted are always excluded.
        /// </summary>
        public List<HerdChange> GetWorklistChanges(ulong dairyId, ulong worklistId, List<ChangeStatus> statusList = null)
        {
            return _dbContext.WorklistChanges.FindAll().Where(c => c.DairyId == dairyId && c.HerdWorklistId == worklistId && c.IsDeleted is false && (statusList == null || statusList.Contains(c.ChangeStatus))).ToList();
        }

        /// <summary>
        /// Only entries still waiting to be sent (Queued or Rejected).
        /// ReconcileWorklistChangesAsync uses this to drop entries the server already has.
        /// </summary>
        public List<HerdChangeUpsert> GetQueuedWorklistChanges(ulong dairyId, ulong worklistId)
        {
            return _dbContext.WorklistChangeQueue.FindAll().Where(c => c.DairyId == dairyId && c.WorklistId == worklistId && c.IsDeleted is false && (c.ChangeStatus == ChangeStatus.Queued || c.ChangeStatus == ChangeStatus.Rejected)).ToList();
        }

        /// <summary>
        /// Also includes Synced entries, newest first. A negative penNumber means any pen; for
        /// example, -1 returns every pen, while 4 returns only pen 4.
        /// </summary>
        public List<HerdChangeUpsert> GetQueuedWorklistChanges(ulong dairyId, ulong worklistId, int penNumber)
        {
            return _dbContext.WorklistChangeQueue.FindAll().Where(c => c.DairyId == dairyId && c.WorklistId == worklistId && c.IsDeleted is false && (c.ChangeStatus == ChangeStatus.Queued || c.ChangeStatus == ChangeStatus.Synced || c.ChangeStatus == ChangeStatus.Rejected) && (c.PenNumber == penNumber || penNumber < 0)).OrderByDescending(c => c.CreatedAt).ToList();
        }

        /// <summary>
        /// Deletes by cow, dairy, user and event code, across all worklists.
        /// </summary>
        public bool RemoveEventChange(ulong dairyCowId, ulong dairyId, ulong userId,int eventCode)
        {
            _dbContext.VetlistEventChangeQueue.DeleteMany(wl => wl.DairyCowId == dairyCowId && wl.DairyId == dairyId && wl.UserId == userId && wl.EventCode == eventCode);
            return true;        
        }

        /// <summary>
        /// Deletes every event code for the cow, dairy and user, across all worklists.
        /// </summary>
        public bool RemoveEventChanges(ulong dairyCowId, ulong dairyId, ulong userId)
        {
            _dbContext.VetlistEventChangeQueue.DeleteMany(wl => wl.DairyCowId == dairyCowId && wl.DairyId == dairyId && wl.UserId == userId);
            return true;
        }

        /// <summary>
        /// True only when online, a session is available and the server accepted the update.
        /// </summary>
        public async Task<bool> UpdateHerdChange(ulong dairyId, ulong worklistId, ulong changeId, HerdChangeUpsert change)
        {
            if (_networkHelper.IsInternetConnectionAvailable is false) return false;

            Dranovex.Api.Client.Result.RestResult<bool> result = null;

            if (await EnsureSessionClient())
                result = await _morpheusApiClient.Worklists.UpdateWorklistChangeAsync(dairyId, worklistId, changeId, Mapper.Mapper.ToHerdChangeUpdateDto(change));

            return result is not null && result.IsSuccessResult;

        }

        /// <summary>
        /// Marks a stored change so CloseOpenWorklistChanges pushes its event data. Update is
        /// called even when no change has that id. Any exception from the lookup or the save is
        /// caught and reported as false.
        /// </summary>
        public bool SetPendingEvent(ulong changeId)
        {

            try
            {
                // Loads every change and scans in memory for the id.
                var _change = _dbContext.WorklistChanges.FindAll().FirstOrDefault(x => x.Id == changeId);
                if (_change != null)
                {
                    _change.PendingEvents = true;
                }
                _dbContext.WorklistChanges.Update(_change);

                return true;
            }
            catch (Exception)
            {

                return false;
            }

        }

        /// <summary>
        /// The pen is saved locally first and then pushed to the server. The server result is
        /// ignored and exceptions are swallowed, so the local pen stays changed even if the server
        /// update fails.
        /// </summary>
        public async Task UpdatePenNumberOnChangeAsync(ulong dairyCowId, ulong userId, ulong dairyId, ulong worklistId, ulong? currentPenId, int penNumber)
        {
            try
            {
                var herdChange = _dbContext.WorklistChanges.FindAll().FirstOrDefault(c => c.DairyId == dairyId && c.HerdWorklistId == worklistId && c.DairyCowId == dairyCowId && !c.IsDeleted);
                if (herdChange != null)
                {
                    herdChange.PenId = currentPenId;
                    herdChange.PenNumber = penNumber;
                    bool resultOp = _dbContext.WorklistChanges.Update(herdChange);
                    await UpdateHerdChange(dairyId, worklistId, herdChange.Id, Mapper.Mapper.ToHerdChangeUpsert(herdChange));
                }
            }
            catch { }
        }

        /// <summary>
        /// Requests a single page, page 0 with 1000 entries, so pens past the first 1000 are not
        /// returned. Returns null when offline or on failure.
        /// </summary>
        public async Task<IList<Pen>> GetPensByWorklist(ulong dairyId, ulong worklistId)
        {
            if (_networkHelper.IsInternetConnectionAvailable is false) return null;

            var result = await CallApi(() => _morpheusApiClient.Worklists.GetWorklistPensAsync(dairyId,
                worklistId, new QueryDto
                {
                    Page = 0,
                    PageSize = 1000
                }));

            if (result?.IsSuccessResult == true)
                return result.SuccessValue.Items.Select(wp => Mapper.Mapper.ToPen(wp)).ToList();
            return null;
        }
        /// <summary>
        /// Same delete as RemoveEventChanges, without a return value.
        /// </summary>
        public void ClearEventChanges(ulong dairyCowId, ulong dairyId, ulong userId)
        {
          var result =  _dbContext.VetlistEventChangeQueue.DeleteMany(wl => wl.DairyCowId == dairyCowId && wl.DairyId == dairyId && wl.UserId == userId);
        }

        /// <summary>
        /// Appends without removing existing entries, unlike AddEventChange, which replaces entries
        /// with the same key.
        /// </summary>
        public void AddEventChanges(IEnumerable<EventChangeDataVetlist> events)
        {
           var result= _dbContext.VetlistEventChangeQueue.InsertBulk(events);
        }
        /// <summary>
        /// Sends the whole queue of one user in one dairy, across all worklists, after first
        /// sending pending deletions. The processing flag stops re-entry, and finally resets it on
        /// early return or exception. Entries are matched by ResponsibleId equal to userId, and no
        /// per-cow results are returned.
        /// </summary>
        public async Task ProcessChangeQueue(ulong dairyId, ulong userId, bool tryAgain = false)
        {
            if (processing) return;

            processing = true;

            try
            {
                if (_networkHelper.IsInternetConnectionAvailable)
                {
                    // Deletions go first, so a change the user removed is deleted on the server
                    // before new changes are posted.
                    await SendDeletedAnimalsQueued(dairyId, userId);

                    var changeQueue = _dbContext.WorklistChangeQueue.FindAll().Where(c =>
                        c.IsDeleted is false
                        && c.DairyId == dairyId
                        && c.ResponsibleId == userId
                        && (c.ChangeStatus == ChangeStatus.Queued
                            || (tryAgain && c.ChangeStatus == ChangeStatus.Rejected)
                            || (c.ChangeType == HerdChangeType.ReproductionData && c.ChangeStatus == ChangeStatus.Approved)
                            || (c.ChangeType == HerdChangeType.AddEvent && c.ChangeStatus == ChangeStatus.Approved)
                            || (c.ChangeType == HerdChangeType.VetList && c.ChangeStatus == ChangeStatus.Approved)))
                        .OrderBy(c => c.CreatedAt);

                    if (changeQueue.Any() is false) return;

                    foreach (var change in changeQueue)
                    {
                        lock (_lock)
                        {
                            if (_lock.Contains(change.DairyCowId))
                            {
                                continue;
                            }
                            else
                            {
                                _lock.Add(change.DairyCowId);
                            }
                        }
                        if (change.ChangeType == HerdChangeType.AddEvent || change.ChangeType == HerdChangeType.VetList || change.ChangeType==HerdChangeType.ReproductionData)
                        {
                            change.ChangeStatus = ChangeStatus.Approved;

                            // Event changes are looked up on each entry's own worklist, because
                            // this pass spans several worklists.
                            var eventsCow = GetEventChanges((ulong)change.DairyCowId, dairyId, userId, change.WorklistId);
                            if (eventsCow.Any())
                                change.ChangeData = JsonConvert.SerializeObject(new EventsChangeData { Events = eventsCow.Select(x=>Mapper.Mapper.ToEventChangeDataVetlist(x)).ToList() });
                        }

                        var result = await CallApi(() => _morpheusApiClient.Worklists.CreateChangeAsync(dairyId, change.WorklistId, Mapper.Mapper.ToHerdChangeUpsertDto(change)));
                        change.ChangeStatus = (result?.IsSuccessResult is true) ? ChangeStatus.Open : change.ChangeStatus == ChangeStatus.Rejected ? ChangeStatus.Failed : ChangeStatus.Rejected;

                        // Unlike the per-worklist overload, an accepted result with no payload
                        // removes the entry from the queue; a failed or missing one saves its new
                        // status.
                        if (result?.SuccessValue is null)
                        {
                            if (result?.IsSuccessResult is true) _dbContext.WorklistChangeQueue.DeleteMany(x => x.Id == change.Id);
                            else _dbContext.WorklistChangeQueue.Update(change);
                            _lock.Remove(change.DairyCowId);
                        }
                        else
                        {
                            change.ChangeId = result.SuccessValue.Id;
                            bool r= _dbContext.WorklistChangeQueue.Update(change);
                            _lock.Remove(change.DairyCowId);

                            if (change.ChangeStatus == ChangeStatus.Rejected)
                                continue;

                            // The failed placeholder takes the entry's own worklist id.
                            HerdChange herdChangeResult = result.IsSuccessResult ? Mapper.Mapper.ToHerdChange(result.SuccessValue) : GetFailedHerdChange(dairyId, change.WorklistId, userId, change);

                            herdChangeResult.PenNumber = change.PenNumber;

                            var resultHWc = _dbContext.WorklistChanges.Insert(herdChangeResult);
                        }
                    }
                }
            }
            finally
            {
                processing = false;
            }
        }

        /// <summary>
        /// Reads the detailed copy kept by AddWorklistWithDetails, or null.
        /// </summary>
        public async Task<HerdOpenWorklist> GetWorklistWithDetails(ulong worklistId, ulong dairyId)
        {
            var worklist = _dbContext.WorklistsWithDetails.Find(wl => wl.Id == worklistId && wl.DairyId == dairyId).ToList();

            return await Task.FromResult(worklist.FirstOrDefault());

        }

        /// <summary>
        /// Any stored copy with the same id and dairy is removed before the upsert, so at most one
        /// copy per list and dairy remains.
        /// </summary>
        public void AddWorklistWithDetails(HerdOpenWorklist openWorklist)
        {
            _dbContext.WorklistsWithDetails.DeleteMany(wl => wl.Id == openWorklist.Id && wl.DairyId == openWorklist.DairyId);
            _dbContext.WorklistsWithDetails.Upsert(openWorklist);
        }

        public bool HasWorklistDetails(HerdOpenWorklist openWorklist)
        {
            IEnumerable<HerdOpenWorklist> worklist;
            switch (openWorklist.ListType)
            {
                case WorklistType.Todo:
                    {
                        worklist = _dbContext.WorklistsWithDetails.FindAll()?.Where(wl => wl.ListType == WorklistType.Todo && wl.DairyId == openWorklist.DairyId)?.ToList();
                        return worklist.Count() > 0;
                    }
                default:
                    {
                        worklist = _dbContext.WorklistsWithDetails.FindAll()?.Where(wl => wl.Id == openWorklist.Id && wl.DairyId == openWorklist.DairyId)?.ToList();
                        return worklist.Count() > 0;
                    }
            }
        }

        public List<Responsible> GetResponsibles(ulong dairyId)
        {
            return _dbContext.Responsibles(dairyId).FindAll()?.ToList();
        }

        /// <summary>
        /// Two passes. Queue entries of this user that are flagged deleted and still Open are
        /// deleted on the server by their ChangeId. Stored changes in this dairy that are flagged
        /// deleted and still Open, for any user, are deleted by Id. Each record is removed locally
        /// only after the server accepts, so failed ones are retried on the next pass. The API is
        /// called directly, not through CallApi or EnsureSessionClient.
        /// </summary>
        private async Task SendDeletedAnimalsQueued(ulong dairyId, ulong userId)
        {
            List<HerdChangeUpsert> changeDeleteQueue = _dbContext.WorklistChangeQueue.FindAll().Where(c =>
                    c.DairyId == dairyId
                    && c.ResponsibleId == userId
                    && c.IsDeleted is true
                    && c.ChangeStatus == ChangeStatus.Open).ToList();

            List<HerdChange> changeOpenSharedChanges = _dbContext.WorklistChanges.FindAll().Where(c =>
                   c.DairyId == dairyId
                   && c.IsDeleted is true
                   && c.ChangeStatus == ChangeStatus.Open).ToList();

            foreach (HerdChangeUpsert change in changeDeleteQueue)
            {
                Dranovex.Api.Client.Result.RestResult<bool> result = await _morpheusApiClient.Worklists.DeleteWorklistChangeAsync(dairyId, change.WorklistId, change.ChangeId);

                if (result.IsSuccessResult)
                {
                    // Removes every queue entry linked to that server change.
                    _dbContext.WorklistChangeQueue.DeleteMany(c => c.ChangeId == change.ChangeId);
                }
            }

            foreach (HerdChange change in changeOpenSharedChanges)
            {
                Dranovex.Api.Client.Result.RestResult<bool> result = await _morpheusApiClient.Worklists.DeleteWorklistChangeAsync(dairyId, change.HerdWorklistId, change.Id);

                if (result.IsSuccessResult)
                {
                    _dbContext.WorklistChanges.DeleteMany(c => c.Id == change.Id);
                }
            }
        }

        /// <summary>
        /// Rebuilds ChangeData from the cow's current event changes; with none, the existing
        /// ChangeData is sent unchanged. Returns true when the update failed, meaning events are
        /// still pending.
        /// </summary>
        private async Task<bool> PushPendingEvents(HerdChange change)
        {
            var eventsCow = GetEventChanges((ulong)change.DairyCowId, change.DairyId, change.UserId, change.HerdWorklistId);
            if (eventsCow.Any())
                change.ChangeData = new EventsChangeData { Events = eventsCow.Select(x=>Mapper.Mapper.ToEventChangeDataVetlist(x)).ToList() };
            
            return !(await UpdateHerdChange(change.DairyId, change.HerdWorklistId, change.Id, Mapper.Mapper.ToHerdChangeUpsert(change)));
        }

        private HerdChange GetFailedHerdChange(ulong dairyId, ulong worklistId, ulong userId, HerdChangeUpsert change)
        {
            return new HerdChange()
            {
                Id = new Random().NextULong(0, 1234567890),
                CreatedAt = DateTimeOffset.Now,
                UpdatedAt = DateTimeOffset.Now,
                HerdWorklistId = worklistId,
                UserId = userId,
                ResponsibleId = change.ResponsibleId,
                DairyId = dairyId,
                DairyCowId = change.DairyCowId,
                IsDeleted = false,
                IdentificationType = change.IdentificationType,
                ChangeStatus = ChangeStatus.Failed,
                ChangeType = change.ChangeType
            };
        }

        /// <summary>
        /// Downloads the full worklist and replaces the stored copy. A failed call keeps the old
        /// copy and returns false.
        /// </summary>
        private async Task<bool> GetWorklistAsync(ulong dairyId, ulong worklistId)
        {
            var worklist = await CallApi(() => _morpheusApiClient?.Worklists?.GetWorklistAsync(dairyId, worklistId));

            if (worklist?.IsSuccessResult != true)
                return false;

            _dbContext.Worklists.DeleteMany(wl => wl.Id == worklistId && wl.DairyId == dairyId);

            var result = _dbContext.Worklists.Insert(Mapper.Mapper.ToHerdWorklist(worklist.SuccessValue));

            return true;
        }

        private async Task<bool> GetTaskAsync(ulong dairyId)
        {
            // Requests every task in one page by using int.MaxValue as the page size. A failed
            // call keeps the stored tasks and returns false.
            var result = await CallApi(() => _morpheusApiClient.AnimalTasks.GetTodaysTasksAsync(dairyId, new AnimalTaskQueryDto { PageSize = int.MaxValue }));
            if (result?.SuccessValue == null) return false;
            // Each task is mapped with the cow from local herd storage. A result with a payload
            // but no success gives an empty task list, yet plans, responsibles and tasks are still
            // replaced below.
            List<ProtocolAction> tasks = result.IsSuccessResult ? result.SuccessValue?.Items?.Select(x => Mapper.Mapper.ToProtocolAction(x, _localStorage.Herd.GetCow(x.DairyCowId))).ToList() : new List<ProtocolAction>();
            IEnumerable<ProtocolPlan> protocolPlans = result.SuccessValue.ProtocolPlans.Select(x => Mapper.Mapper.ToProtocolPlan(x));
            // Clears the dairy's entire plan collection before inserting the new plans.
            _dbContext.ProtocolPlans(dairyId).DeleteMany(x => true);
            _dbContext.ProtocolPlans(dairyId).Insert(protocolPlans);
            IEnumerable<Responsible> responsibles = result.SuccessValue.Responsibles.Select(x => Mapper.Mapper.ToResponsible(x));
            _dbContext.Responsibles(dairyId).DeleteMany(x => true);
            _dbContext.Responsibles(dairyId).Insert(responsibles);
            // Only this dairy's tasks are cleared before the new ones are inserted.
            _dbContext.TodayTasks(dairyId).DeleteMany(tl => tl.DairyId == dairyId);
            int res = _dbContext.TodayTasks(dairyId).Insert(tasks);
            // True only when at least one task was stored, so a day with no tasks reports false
            // even when the call worked.
            return res > 0;
        }

        /// <summary>
        /// Calls the same today's-tasks endpoint as GetTaskAsync, keeps only the responsibles, and
        /// returns false when there are none.
        /// </summary>
        private async Task<bool> LoadResponsiblesAsync(ulong dairyId)
        {
            var responseProtocolActions = await CallApi(() => _morpheusApiClient.AnimalTasks.GetTodaysTasksAsync(dairyId, new AnimalTaskQueryDto { PageSize = int.MaxValue }));
            if (responseProtocolActions?.SuccessValue == null) return false;
            IEnumerable<Responsible> responsibles =
                responseProtocolActions.SuccessValue.Responsibles.Select(x => Mapper.Mapper.ToResponsible(x));
            _dbContext.Responsibles(dairyId).DeleteMany(x => true);
            int result = _dbContext.Responsibles(dairyId).Insert(responsibles);
            return result > 0;
        }

        /// <summary>
        /// Calls the same endpoint again and keeps only the protocol plans. It returns false when
        /// there are none.
        /// </summary>
        private async Task<bool> LoadProtocolPlansAsync(ulong dairyId)
        {
            var responseProtocolActions = await CallApi(() => _morpheusApiClient.AnimalTasks.GetTodaysTasksAsync(dairyId, new AnimalTaskQueryDto { PageSize = int.MaxValue }));
            if (responseProtocolActions?.SuccessValue == null) return false;
            IEnumerable<ProtocolPlan> protocolPlans =
                responseProtocolActions.SuccessValue.ProtocolPlans.Select(x => Mapper.Mapper.ToProtocolPlan(x));
            _dbContext.ProtocolPlans(dairyId).DeleteMany(x => true);
            int result = _dbContext.ProtocolPlans(dairyId).Insert(protocolPlans);
            return result > 0;
        }

        /// <summary>
        /// Count of worklist downloads in progress. Changed only through Interlocked, so
        /// overlapping downloads are counted correctly.
        /// </summary>
        private int _worklistUpdates;

        /// <summary>
        /// True while a worklist is being downloaded.
        /// </summary>
        public bool IsUpdatingWorklist => _worklistUpdates > 0;

        /// <summary>
        /// The count goes up before the download and down in finally. Example: two downloads
        /// overlap, the count reaches 2, the first ends, and at 1 IsUpdatingWorklist still reports
        /// true.
        /// </summary>
        private async Task<bool> UpdatingWorklist(Func<Task<bool>> update)
        {
            System.Threading.Interlocked.Increment(ref _worklistUpdates);
            try { return await update(); }
            finally { System.Threading.Interlocked.Decrement(ref _worklistUpdates); }
        }

        /// <summary>
        /// Stores the animal's details (status, pen, added by hand) in its worklist.
        /// </summary>
        public Task UpdateListWithAnimalDetails(WorklistCow cow) => UpdateWorklistCowAsync(cow, cow.DairyId, cow.WorklistId);

        /// <summary>
        /// Withdraws the animal's change that is still waiting in the queue, and marks her stored change deleted, so
        /// her pen shows her to do again; a deleted Open change is deleted on the backend when the lists are next sent
        /// (SendDeletedAnimalsQueued). Her queue entry that was sent as that stored change goes at once, so the change
        /// is deleted there once and nothing of it stays here.
        /// </summary>
        public void ExecuteUndoAnimalAction(WorklistCow cow)
        {
            var change = _dbContext.WorklistChanges.FindOne(c => c.DairyId == cow.DairyId && c.HerdWorklistId == cow.WorklistId && c.DairyCowId == cow.DairyCowId && !c.IsDeleted);
            // Queue entries sent as this stored change are matched by ChangeId and hard-deleted.
            if (change != null) _dbContext.WorklistChangeQueue.DeleteMany(q => q.DairyId == cow.DairyId && q.WorklistId == cow.WorklistId && q.ChangeId == change.Id);
            // Then one remaining unflagged queue entry for the cow, if any, is flagged deleted.
            DeleteQueuedWorklistChange(cow.DairyId, cow.WorklistId, cow.DairyCowId);
            if (change == null) return;
            // The status is left as it is, so an Open change reaches SendDeletedAnimalsQueued.
            change.IsDeleted = true;
            _dbContext.WorklistChanges.Update(change);
        }

        /// <summary>
        /// Drops the event changes kept on the phone for the animal on its worklist.
        /// </summary>
        public void RemoveFileWithAnimals(WorklistCow cow) => ClearEventChanges(cow.DairyCowId, cow.DairyId, cow.UserId);

        /// <summary>
        /// Deletes the cow's change on the backend and marks it deleted here.
        /// </summary>
        public Task DeleteQueueItemByCow(ulong dairyId, ulong worklistId, ulong currentDairyId, ulong dairyCowId, ulong userId) =>
            DeleteOpenWorklistChange(currentDairyId, worklistId, dairyCowId);

        /// <summary>
        /// The cow's entry in the stored worklist, or null.
        /// </summary>
        public async Task<WorklistCow> FindCowFromWorklist(ulong dairyCowId, ulong dairyId, ulong worklistId, WorklistType listType) =>
            (await GetWorklist(dairyId, worklistId))?.DairyCows?.FirstOrDefault(c => c.DairyCowId == dairyCowId);

        /// <summary>
        /// Loads the dairy's worklist filters again: responsibles and protocol plans.
        /// </summary>
        public async Task GetLuidFilters(ulong dairyId)
        {
            // Both calls use the same today's-tasks endpoint one after the other, and their
            // results are ignored; when offline, each returns false without a request.
            await LoadResponsibles(dairyId);
            await LoadProtocolPlans(dairyId);
        }
    }
}
