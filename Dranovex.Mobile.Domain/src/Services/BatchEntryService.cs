/*
 * Keeps a local LiteDB queue of event changes entered in batch for individual cows and sends them
 * to the remote API. Each queued change is identified by cow, event code, dairy and user. Callers
 * build an entry, edit its items, protocol and embryo, mark it ready to process, then call a
 * ProcessChangeQueue method, which posts the ready entries as one batch and deletes the ones the
 * server accepts. The class also serves sire and pen lookups from local herd storage, keeps a
 * pen-correction queue that is replayed oldest first when online, and reserves or releases
 * embryos. The event codes offered come from a fixed released list plus codes unlocked by herd
 * feature flags, built once in the constructor.
 */
using LiteDB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Dranovex.Api.Client;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Mobile.Data.Context;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.LocalStorage;
using Dranovex.Mobile.Domain.Mapper;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Domain.Services.RequestHandler;
using Dranovex.Mobile.Infrastructure.Network;
using Dranovex.Models.Herd;
using ChangeStatus = Dranovex.Mobile.Data.Entities.ChangeStatus;

namespace Dranovex.Mobile.Domain.Services
{
    /// <summary>
    /// Every queue lookup in this class reads the whole EventChangeQueue collection and filters it
    /// in memory. The pair (cow, event code, dairy, user) is treated as one entry, with
    /// FirstOrDefault taking the first match.
    /// </summary>
    public class BatchEntryService : ServiceBase, IBatchEntryService
    {
        private readonly LocalDbContext _dbContext;
        private readonly INetworkHelperProxy _networkHelper;
        private readonly IMorpheusApiClient _morpheusApiClient;
        private readonly ILocalStorage _localStorage;
        private readonly ISessionManager _sessionManager;
        private readonly IHerdService _herdService;
        /// <summary>
        /// Maps feature-flag names to event codes. Dictionary.Add throws on a repeated key, so each
        /// flag name must be added only once.
        /// </summary>
        private IDictionary<string, StandardEventCode?> _featureFlagEventCodeMapper;
        /// <summary>
        /// Integer event codes that LoadEventDefinitions lets through. It is filled by
        /// LoadAcceptedEvents, and stays null if that method never assigns it.
        /// </summary>
        private IList<int> _acceptedEvents;

        /// <summary>
        /// Gets Enabled events
        /// </summary>
        private List<StandardEventCode?> _releasedEvents = new List<StandardEventCode?>
        {
            StandardEventCode.MOVE,
            StandardEventCode.OK,
            StandardEventCode.HEAT,
            StandardEventCode.BRED,
            StandardEventCode.RECHK,
            StandardEventCode.XID,
            StandardEventCode.TRANSFER,
            StandardEventCode.PREG,
            StandardEventCode.OPEN,
            StandardEventCode.SOLD,
            StandardEventCode.DIED,
            StandardEventCode.PREV,
            StandardEventCode.ABORT,
            StandardEventCode.DRY,
            StandardEventCode.CHCK,
            StandardEventCode.DNB,
            StandardEventCode.FRESH,
            StandardEventCode.CALFVAC
        };

        /// <summary>
        /// Flag names compared for exact, case-sensitive equality against the strings in the herd's
        /// FeatureFlags list.
        /// </summary>
        private const string BredEventFlag = "DairyComp.DataEntry.Bred";
        private const string TransferEventFlag = "DairyComp.DataEntry.Transfer";
        private const string BullpenEventFlag = "DairyComp.DataEntry.Bullpen";
        private const string DiedEventFlag = "DairyComp.DataEntry.Died";
        private const string OpenEventFlag = "DairyComp.DataEntry.Open";
        private const string PregEventFlag = "DairyComp.DataEntry.Preg";
        private const string PrevEventFlag = "DairyComp.DataEntry.Prev";
        private const string SoldEventFlag = "DairyComp.DataEntry.Sold";
        private const string XidEventFlag = "DairyComp.DataEntry.Xid";
        private const string OkEventFlag = "DairyComp.DataEntry.Ok";
        private const string HeatEventFlag = "DairyComp.DataEntry.Heat";
        private const string RecheckEventFlag = "DairyComp.DataEntry.Rechk";
        private const string MoveEventFlag = "DairyComp.DataEntry.Move";
        private const string FreshEventFlag = "DairyComp.DataEntry.Fresh";
        private const string AbortEventFlag = "DairyComp.DataEntry.Abort";
        private const string DRYEventFlag = "DairyComp.DataEntry.Dry";
        private const string DNBEventFlag = "DairyComp.DataEntry.DoNotBreed";
        private const string CheckEventFlag = "DairyComp.DataEntry.Check";
        private const string CalfvacEventFlag = "DairyComp.DataEntry.Calfvac";

        /// <summary>
        /// Error keys from the server that get their own ProcessChangesStatus. The processing
        /// methods compare them with the first error key of the first failure.
        /// </summary>
        private const string AlreadyUsedEmbryoKey = "EVENT_STORAGE_FAILED";
        private const string PenAlreadyUsedKey = "ANIMAL_ALREADY_IN_PEN";

        /// <summary>
        /// The order of the setup steps matters. The flag map must be created and filled before
        /// LoadAcceptedEvents runs, or no feature flag could match and only the released codes
        /// would be accepted.
        /// </summary>
        public BatchEntryService(LocalDbContext dbContext,
                                    INetworkHelperProxy networkHelper,
                                    IMorpheusApiClient morpheusApiClient,
                                    ILocalStorage localStorage,
                                    ISessionManager sessionManager,
                                    IHerdService herdService,
                                    MorpheusAuthenticationHelper morpheusAuthenticationHelper,
                                    IRequestHandler requestHandler) : base(morpheusAuthenticationHelper, requestHandler)
        {
            try
            {
                _dbContext = dbContext;
                _networkHelper = networkHelper;
                _morpheusApiClient = morpheusApiClient;
                _localStorage = localStorage;
                _sessionManager = sessionManager;
                _herdService = herdService;
                _featureFlagEventCodeMapper = new Dictionary<string, StandardEventCode?>();

                InitializeEventFeatureFlagMap();
                LoadAcceptedEvents();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returns this dairy's sires whose default name, ISO id or sire name contains findBy,
        /// ignoring case through ToLower. For example, "ab" matches "ABC" and "Tabby". Blank fields
        /// are skipped. A null findBy throws inside the filter, lands in the catch and gives an
        /// empty list.
        /// </summary>
        public IList<Sire> GetSires(ulong dairyId, string findBy)
        {
            try
            {
                return _localStorage.Herd.Sires.Where(x => x.DairyId == dairyId && ((!string.IsNullOrWhiteSpace(x.SireDefault) && x.SireDefault.ToLower().Contains(findBy.ToLower())) || (!string.IsNullOrWhiteSpace(x.IsoId) && x.IsoId.ToLower().Contains(findBy.ToLower())) || (!string.IsNullOrWhiteSpace(x.SireName) && x.SireName.ToLower().Contains(findBy.ToLower())))).ToList();
            }
            catch
            {
                return new List<Sire>();
            }
        }

        /// <summary>
        /// Exact lookup by numeric id within one dairy. It returns null when there is no match.
        /// </summary>
        public Sire GetSiresById(ulong dairyId, ulong id)
        {
            return _localStorage.Herd.Sires.FirstOrDefault(x => x.DairyId == dairyId && x.Id == id);
        }

        /// <summary>
        /// Partial match on the decimal text of the id. For example, "12" matches ids 12, 112 and
        /// 1203 in the dairy.
        /// </summary>
        public IList<Sire> GetSiresById(ulong dairyId, string id)
        {
            return _localStorage.Herd.Sires.Where(x => x.DairyId == dairyId && x.Id.ToString().Contains(id)).ToList();
        }

        /// <summary>
        /// Adds or replaces one item on an existing queued change. An item with the same ItemNumber
        /// is removed first, so each item number appears at most once. Returns false when no entry
        /// exists for this cow, event, dairy and user, or when eventItem is null.
        /// </summary>
        public bool AddEventItemChange(ulong femaleId, int eventType, ulong dairyId, ulong userId, ItemChangeData eventItem)
        {
            var eventChange = _dbContext.EventChangeQueue.FindAll().Where(c => c.DairyCowId == femaleId && c.EventCode == eventType && c.UserId == userId && c.DairyId == dairyId).ToList().FirstOrDefault();
            if (eventChange == null || eventItem == null)
                return false;

            var existingItem = eventChange.Items.FirstOrDefault(x => x.ItemNumber == eventItem.ItemNumber);
            if (existingItem != null)
                eventChange.Items.Remove(existingItem);
            eventChange.Items.Add(eventItem);
            _dbContext.EventChangeQueue.Upsert(eventChange);
            return true;
        }

        /// <summary>
        /// Removes the item with the given number from the matching entry. The entry is written
        /// back even if no such item existed, and the method still returns true. It returns false
        /// only when the entry itself is missing.
        /// </summary>
        public bool RemoveEventItemChange(ulong femaleId, int eventType, ulong dairyId, ulong userId, int itemNumber)
        {
            var eventChange = _dbContext.EventChangeQueue.FindAll().Where(c => c.DairyCowId == femaleId && c.EventCode == eventType && c.UserId == userId && c.DairyId == dairyId).ToList().FirstOrDefault();
            if (eventChange == null)
                return false;

            var existingItem = eventChange.Items.FirstOrDefault(x => x.ItemNumber == itemNumber);
            if (existingItem != null)
                eventChange.Items.Remove(existingItem);
            _dbContext.EventChangeQueue.Upsert(eventChange);
            return true;
        }

        /// <summary>
        /// Lists entries for one event still awaiting submission: those marked Valid or
        /// ProcessError. The ReadyToProcess flag is not checked here.
        /// </summary>
        public List<EventChangeData> GetEventChanges(int eventCode, ulong dairyId, ulong userId)
        {
            return _dbContext.EventChangeQueue.FindAll().Where(c => c.EventCode == eventCode && c.DairyId == dairyId && c.UserId == userId
                                                                    && (c.Status == ChangeStatus.Valid || c.Status == ChangeStatus.ProcessError)).ToList();
        }

        /// <summary>
        /// Keeps definitions whose code is in the accepted list, and also keeps every definition
        /// with a code above 18 whatever the list holds.
        /// </summary>
        public IList<EventEntryDefinition> LoadEventDefinitions()
        {
            return _localStorage.Herd.EventEntryDefinitions.Where(e => _acceptedEvents.Contains(e.EventCode) || e.EventCode > 18).ToList();
        }

        /// <summary>
        /// Inserts the change only if no entry already exists for the same cow, event code, dairy
        /// and user. It returns false and leaves the queue unchanged when one does.
        /// </summary>
        public bool QueueBredEventChange(EventChangeData eventChange)
        {
            var eventChangeRetrieve = _dbContext.EventChangeQueue.FindAll().Where(c => c.DairyCowId == eventChange.DairyCowId && c.EventCode == eventChange.EventCode
                                                                    && c.DairyId == eventChange.DairyId && c.UserId == eventChange.UserId).ToList().FirstOrDefault();

            if (eventChangeRetrieve == null)
            {
                _dbContext.EventChangeQueue.Insert(eventChange);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Inserts without any duplicate check and returns the id LiteDB assigned, read as an int.
        /// </summary>
        public int QueueEventChange(EventChangeData eventChange)
        {
            return _dbContext.EventChangeQueue.Insert(eventChange).AsInt32;
        }

        /// <summary>
        /// Deletes the matching entry. If it held a reserved embryo (EmbryoId not 0), the release
        /// call is started in the background and not awaited, so its result is never seen here.
        /// When nothing matches, the delete targets id -1. The method returns true in every case.
        /// </summary>
        public bool RemoveEventChange(ulong femaleId, int eventCode, ulong dairyId, ulong userId)
        {
            var change = _dbContext.EventChangeQueue.FindAll().Where(c => c.DairyCowId == femaleId && c.EventCode == eventCode && c.DairyId == dairyId && c.UserId == userId).ToList().FirstOrDefault();

            // If an Embryo was reserved for this change unreserve it now and don't wait for the response.
            if (change != null && change.EmbryoId != 0)
                Task.Run(async () => await ReleaseEmbryo(dairyId, change.EmbryoId));

            _dbContext.EventChangeQueue.Delete(change?.Id ?? -1);
            return true;
        }

        /// <summary>
        /// Writes the whole entry back by its id through LiteDB Update. The method returns true
        /// whatever Update reports.
        /// </summary>
        public bool UpdateEventChange(EventChangeData eventChange)
        {
            _dbContext.EventChangeQueue.Update(eventChange);
            return true;
        }

        /// <summary>
        /// Batch entry is available once any event entry definitions have been loaded into local
        /// herd storage.
        /// </summary>
        public bool AllowBatchEntries()
        {
            return _localStorage.Herd.EventEntryDefinitions.Count > 0;
        }

        /// <summary>
        /// Sends one queued change, chosen by id, instead of all ready changes for the event.
        /// Unlike the other processing methods, this one selects entries in status Completed or
        /// ProcessError, and the entry must also be ReadyToProcess.
        /// </summary>
        public async Task<Tuple<ProcessChangesStatus, string>> ProcessChangeQueueById(int eventCode, ulong dairyId, ulong userId, int changeId)
        {
            if (!_networkHelper.IsInternetConnectionAvailable)
                return new Tuple<ProcessChangesStatus, string>(ProcessChangesStatus.Processed, string.Empty);

            var queueChanges = _dbContext.EventChangeQueue.FindAll().Where(c => c.EventCode == eventCode && c.DairyId == dairyId && c.UserId == userId
                                                                                    && c.Id == changeId
                                                                                    && (c.Status == ChangeStatus.Completed || c.Status == ChangeStatus.ProcessError)
                                                                                    && c.ReadyToProcess).ToList();

            if (!queueChanges.Any())
                return new Tuple<ProcessChangesStatus, string>(ProcessChangesStatus.Processed, string.Empty);

            var changes = new CollectionDto<EventChangeDataDto>();
            changes.Items = queueChanges.Select(c => Mapper.Mapper.ToEventChangeDataDto(c)).ToList();

            RestResult<EventChangeBatchDto> result = null;

            // The batch is sent only when EnsureSessionClient reports true. Otherwise the result
            // stays null and the method ends with Offline.
            if (await EnsureSessionClient())
                result = await CallApi(() => _morpheusApiClient.EventEntry.CreateCowEventBatchAsync(dairyId, changes));

            if (result != null && result.IsSuccessResult)
            {
                // Accepted results are matched back to local entries by cow id and event code, and
                // those entries are deleted.
                foreach (var item in result.SuccessValue.Success)
                {
                    var change = queueChanges.Where(c => c.DairyCowId == item.DairyCowId && c.EventCode == item.EventCode).ToList().FirstOrDefault();
                    if (change != null)
                        _dbContext.EventChangeQueue.Delete(change.Id);
                }

                var failures = result.SuccessValue.Failure;
                // Only the first failure, and only its first error key, decide the returned
                // status. In this variant, the local entry for that failure is also deleted from
                // the queue before returning.
                if (failures.Count > 0 && failures[0] != null && failures[0].Errors.Count > 0)
                {
                    var change = queueChanges.Where(c => c.DairyCowId == failures[0].DairyCowId && c.EventCode == failures[0].EventCode).ToList().FirstOrDefault();
                    _dbContext.EventChangeQueue.Delete(change != null ? (BsonValue)change.Id : null);
                    var failureErrorKey = failures[0]?.Errors?.Keys?.FirstOrDefault();
                    switch (failureErrorKey)
                    {
                        // The returned string is the error key itself, for example
                        // EVENT_STORAGE_FAILED giving OfflineAlreadyUsedEmbryo.
                        case AlreadyUsedEmbryoKey:
                            return new Tuple<ProcessChangesStatus, string>(ProcessChangesStatus.OfflineAlreadyUsedEmbryo, failures[0].Errors.Keys.First());

                        case PenAlreadyUsedKey:
                            return new Tuple<ProcessChangesStatus, string>(ProcessChangesStatus.OfflineAlreadyUsedPen, failures[0].Errors.Keys.First());

                        default:
                            return new Tuple<ProcessChangesStatus, string>(ProcessChangesStatus.Error, failures[0].Errors.Keys.First());
                    }
                }
            }

            // Processed when the call succeeded with no reported error. Offline when the session
            // could not be ensured or the call did not succeed.
            return new Tuple<ProcessChangesStatus, string>((result != null && result.IsSuccessResult) ? ProcessChangesStatus.Processed : ProcessChangesStatus.Offline, string.Empty);
        }

        /// <summary>
        /// Sends every ready change for one event code as one batch. Entries qualify when they are
        /// Valid or ProcessError and marked ReadyToProcess. Entries left out of the server's
        /// Success list stay queued, including the one behind the first failure.
        /// </summary>
        public async Task<Tuple<ProcessChangesStatus, string>> ProcessChangeQueue(int eventCode, ulong dairyId, ulong userId)
        {
            if (!_networkHelper.IsInternetConnectionAvailable)
                return new Tuple<ProcessChangesStatus, string>(ProcessChangesStatus.Processed, string.Empty);

            var queueChanges = _dbContext.EventChangeQueue.FindAll().Where(c => c.EventCode == eventCode && c.DairyId == dairyId && c.UserId == userId
                                                                                    && (c.Status == ChangeStatus.Valid || c.Status == ChangeStatus.ProcessError)
                                                                                    && c.ReadyToProcess).ToList();

            if (!queueChanges.Any())
                return new Tuple<ProcessChangesStatus, string>(ProcessChangesStatus.Processed, string.Empty);

            var changes = new CollectionDto<EventChangeDataDto>();
            changes.Items = queueChanges.Select(c => Mapper.Mapper.ToEventChangeDataDto(c)).ToList();

            RestResult<EventChangeBatchDto> result = null;

            // The same session gate as the by-id variant: if the session client is not available,
            // nothing is sent and the result is Offline.
            if (await EnsureSessionClient())
                result = await CallApi(() => _morpheusApiClient.EventEntry.CreateCowEventBatchAsync(dairyId, changes));

            if (result != null && result.IsSuccessResult)
            {
                foreach (var item in result.SuccessValue.Success)
                {
                    var change = queueChanges.Where(c => c.DairyCowId == item.DairyCowId && c.EventCode == item.EventCode).ToList().FirstOrDefault();
                    if (change != null)
                        _dbContext.EventChangeQueue.Delete(change.Id);
                }

                var failures = result.SuccessValue.Failure;
                // Only failures[0] is read, so errors on later failures are not reported to the
                // caller. Failed entries are not deleted here.
                if (failures.Count > 0 && failures[0] != null && failures[0].Errors.Count > 0)
                {
                    // The first error key chooses between the embryo status, the pen status and a
                    // generic Error, and the key is returned as the message.
                    var failureErrorKey = failures[0]?.Errors?.Keys?.FirstOrDefault();
                    switch (failureErrorKey)
                    {
                        case AlreadyUsedEmbryoKey:
                            return new Tuple<ProcessChangesStatus, string>(ProcessChangesStatus.OfflineAlreadyUsedEmbryo, failures[0].Errors.Keys.First());

                        case PenAlreadyUsedKey:
                            return new Tuple<ProcessChangesStatus, string>(ProcessChangesStatus.OfflineAlreadyUsedPen, failures[0].Errors.Keys.First());

                        default:
                            return new Tuple<ProcessChangesStatus, string>(ProcessChangesStatus.Error, failures[0].Errors.Keys.First());
                    }
                }
            }

            // Offline here covers both a failed call and a skipped call, because result stays null
            // when EnsureSessionClient is false.
            return new Tuple<ProcessChangesStatus, string>((result != null && result.IsSuccessResult) ? ProcessChangesStatus.Processed : ProcessChangesStatus.Offline, string.Empty);
        }

        /// <summary>
        /// Sends every ready change for the dairy and user across all event codes. When there is no
        /// connection, or nothing is ready, this overload returns Offline.
        /// </summary>
        public async Task<Tuple<ProcessChangesStatus, string>> ProcessChangeQueue(ulong dairyId, ulong userId)
        {
            if (!_networkHelper.IsInternetConnectionAvailable)
                return new Tuple<ProcessChangesStatus, string>(ProcessChangesStatus.Offline, string.Empty);

            var queueChanges = _dbContext.EventChangeQueue.FindAll().Where(c => c.DairyId == dairyId && c.UserId == userId
                                                                                    && (c.Status == ChangeStatus.Valid || c.Status == ChangeStatus.ProcessError)
                                                                                    && c.ReadyToProcess).ToList();

            // An empty queue is reported as Offline, not Processed.
            if (!queueChanges.Any())
                return new Tuple<ProcessChangesStatus, string>(ProcessChangesStatus.Offline, string.Empty);

            var changes = new CollectionDto<EventChangeDataDto>();
            changes.Items = queueChanges.Select(c => Mapper.Mapper.ToEventChangeDataDto(c)).ToList();

            RestResult<EventChangeBatchDto> result = null;

            if (await EnsureSessionClient())
                result = await CallApi(() => _morpheusApiClient.EventEntry.CreateCowEventBatchAsync(dairyId, changes));

            if (result != null && result.IsSuccessResult)
            {
                // Deletion is keyed by cow and event code. Because this batch can mix events, an
                // accepted result removes only the entry for that exact pair.
                foreach (var item in result.SuccessValue.Success)
                {
                    var change = queueChanges.Where(c => c.DairyCowId == item.DairyCowId && c.EventCode == item.EventCode).ToList().FirstOrDefault();
                    if (change != null)
                        _dbContext.EventChangeQueue.Delete(change.Id);
                }

                var failures = result.SuccessValue.Failure;
                // As in the other overloads, the first failure's first error key chooses the
                // status, and the failed entries stay queued.
                if (failures.Count > 0 && failures[0] != null && failures[0].Errors.Count > 0)
                    switch (failures[0].Errors.Keys.First())
                    {
                        case AlreadyUsedEmbryoKey:
                            return new Tuple<ProcessChangesStatus, string>(ProcessChangesStatus.OfflineAlreadyUsedEmbryo, failures[0].Errors.Keys.First());

                        case PenAlreadyUsedKey:
                            return new Tuple<ProcessChangesStatus, string>(ProcessChangesStatus.OfflineAlreadyUsedPen, failures[0].Errors.Keys.First());

                        default:
                            return new Tuple<ProcessChangesStatus, string>(ProcessChangesStatus.Error, failures[0].Errors.Keys.First());
                    }
            }

            return new Tuple<ProcessChangesStatus, string>((result != null && result.IsSuccessResult) ? ProcessChangesStatus.Processed : ProcessChangesStatus.Offline, string.Empty);
        }

        /// <summary>
        /// Checks whether a proposed calf number is free among this user's queued changes for the
        /// event. It looks at cow-number, existing-number and original-number items, reading each
        /// value as CalfChangeData. newId must parse as an int, since int.Parse throws otherwise.
        /// </summary>
        public bool CalfIdAvalaible(int eventCode, ulong dairyId, ulong userId, string newId)
        {
            var queueChanges = _dbContext.EventChangeQueue.FindAll().Where(c => c.EventCode == eventCode && c.UserId == userId && c.DairyId == dairyId).ToList();
            if (queueChanges == null)
                return false;

            foreach (var change in queueChanges)
            {
                // Returns false as soon as any queued calf item carries the same number. For
                // example, newId "405" is taken if an item holds CowNumber 405.
                if (change.Items.Where(c => (c.ItemNumber == (int)ItemIds.CowNumber || c.ItemNumber == (int)ItemIds.ExistingNumber || c.ItemNumber == (int)ItemIds.OriginalNumber) &&
                    c.Value != null)?.Select(i => i.Value as CalfChangeData)?.ToList()?.Any(v => v.CowNumber.HasValue && v.CowNumber == int.Parse(newId)) == true)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only pens flagged as enabled are offered.
        /// </summary>
        public IList<Pen> GetPens()
        {
            return _localStorage.Herd.Pens.Where(p => p.IsEnabled).ToList();
        }

        /// <summary>
        /// Sets the ReadyToProcess flag that the processing methods require. Entries stay out of
        /// every batch until this is set to true.
        /// </summary>
        public void UpdateEventChangeStatus(ulong femaleId, int eventCode, ulong dairyId, ulong userId, bool toBeProcessed)
        {
            var eventChange = _dbContext.EventChangeQueue.FindAll().Where(c => c.DairyCowId == femaleId && c.EventCode == eventCode && c.DairyId == dairyId && c.UserId == userId).ToList().FirstOrDefault();
            if (eventChange != null)
            {
                eventChange.ReadyToProcess = toBeProcessed;
                _dbContext.EventChangeQueue.Upsert(eventChange);
            }
        }

        /// <summary>
        /// Fetches a fixed set of items for one cow: pen, the two Rx items, and the female and male
        /// id items.
        /// </summary>
        public async Task<IList<CowItem>> GetCowItemsAsync(ulong dairyId, ulong dairyCowId)
        {
            var ids = new int[] { (int)ItemIds.Pen, (int)ItemIds.PdRx, (int)ItemIds.FertilityRx, (int)ItemIds.IdFemale, (int)ItemIds.IdMale };
            var items = await _herdService.GetSpecificItemsAsync(dairyId, dairyCowId, ids);
            return items;
        }

        /// <summary>
        /// Like GetCowItemsAsync, but the caller chooses the item ids.
        /// </summary>
        public async Task<IList<CowItem>> GetCowItemAsync(ulong dairyId, ulong dairyCowId, int[] ids)
        {
            var items = await _herdService.GetSpecificItemsAsync(dairyId, dairyCowId, ids);
            return items;
        }

        /// <summary>
        /// Sends a pen correction directly and returns whether the call succeeded, using
        /// IsSuccessResult, not a value in the response. It returns false when offline or when the
        /// session could not be ensured.
        /// </summary>
        public async Task<bool> CorrectPenAssignmentAsync(PenCorrectionCow penCorrectionCow)
        {
            if (!_networkHelper.IsInternetConnectionAvailable)
                return false;

            RestResult<bool> response = null;
            if (await EnsureSessionClient())
                response = await _morpheusApiClient.EventEntry.CorrectPenAssignmentAsync(penCorrectionCow.Cow.DairyId, penCorrectionCow.Cow.Id, penCorrectionCow.PenId);

            if (response != null)
            {
                var result = response.IsSuccessResult;
                return result;
            }
            else
                return false;
        }

        /// <summary>
        /// Keeps at most one queued correction per Id by deleting the old one before inserting. It
        /// then tries to send the whole pending queue straight away.
        /// </summary>
        public async Task QueuePenCorrectionAsync(PenCorrectionCow penCorrectionCow)
        {
            _dbContext.PenCorrectionQueue.DeleteMany(pc => pc.Id == penCorrectionCow.Id);
            _dbContext.PenCorrectionQueue.Insert(penCorrectionCow);
            await ProcessPenCorrectionQueueAsync();
        }

        /// <summary>
        /// Replays unprocessed corrections oldest first by DateEntered. Successful ones stay stored
        /// but are flagged processed. Failed ones stay unprocessed and are retried on the next run.
        /// </summary>
        public async Task ProcessPenCorrectionQueueAsync()
        {
            if (!_networkHelper.IsInternetConnectionAvailable)
                return;

            IOrderedEnumerable<PenCorrectionCow> queue = _dbContext.PenCorrectionQueue.FindAll().Where(p => !p.IsProcessed).OrderBy(x => x.DateEntered);
            foreach (var penCorrection in queue)
            {
                var isSuccess = await CorrectPenAssignmentAsync(penCorrection);
                if (isSuccess)
                {
                    penCorrection.IsProcessed = true;
                    _dbContext.PenCorrectionQueue.Update(penCorrection);
                }
            }
        }

        /// <summary>
        /// Returns the newest unprocessed correction for the cow, or null. The lookup itself runs
        /// synchronously.
        /// </summary>
        public async Task<PenCorrectionCow> GetPenCorrectionCowAsync(ulong dairyCowId)
        {
            var result = _dbContext.PenCorrectionQueue.Find(c => c.Cow.Id == dairyCowId && !c.IsProcessed).OrderByDescending(p => p.DateEntered);
            return await Task.FromResult(result.FirstOrDefault());
        }

        /// <summary>
        /// Attaches a protocol to the matching entry and replaces any earlier one. It returns false
        /// when the entry is missing or the protocol is null.
        /// </summary>
        public bool AddEventProtocol(ulong femaleId, int eventCode, ulong dairyId, ulong userId, ProtocolChangeData protocol)
        {
            var eventChange = _dbContext.EventChangeQueue.FindAll().Where(c => c.DairyCowId == femaleId && c.EventCode == eventCode && c.UserId == userId && c.DairyId == dairyId).ToList().FirstOrDefault();
            if (eventChange == null || protocol == null)
                return false;

            eventChange.Protocol = protocol;
            _dbContext.EventChangeQueue.Upsert(eventChange);
            return true;
        }

        /// <summary>
        /// Clears the protocol and also removes the Protocol item from the entry's items, so both
        /// places agree.
        /// </summary>
        public bool RemoveEventProtocol(ulong femaleId, int eventCode, ulong dairyId, ulong userId)
        {
            var eventChange = _dbContext.EventChangeQueue.FindAll().Where(c => c.DairyCowId == femaleId && c.EventCode == eventCode && c.UserId == userId && c.DairyId == dairyId).ToList().FirstOrDefault();
            if (eventChange == null)
                return false;

            eventChange.Protocol = null;
            var existingItem = eventChange.Items.FirstOrDefault(x => x.ItemNumber == (int)ItemIds.Protocol);
            if (existingItem != null)
                eventChange.Items.Remove(existingItem);

            _dbContext.EventChangeQueue.Upsert(eventChange);
            return true;
        }

        /// <summary>
        /// An embryoId of 0 is rejected because 0 means "no embryo". RemoveEventChange checks for
        /// that same value before it releases an embryo.
        /// </summary>
        public bool AddEmbryoInformation(ulong femaleId, int eventCode, ulong dairyId, ulong userId, ulong embryoId)
        {
            var eventChange = _dbContext.EventChangeQueue.FindAll().Where(c => c.DairyCowId == femaleId && c.EventCode == eventCode && c.UserId == userId && c.DairyId == dairyId).ToList().FirstOrDefault();
            if (eventChange == null || embryoId == 0)
                return false;

            eventChange.EmbryoId = embryoId;
            _dbContext.EventChangeQueue.Upsert(eventChange);
            return true;
        }

        /// <summary>
        /// Resets EmbryoId to 0, so a later RemoveEventChange will not try to release an embryo for
        /// this entry. No release call is made here.
        /// </summary>
        public bool RemoveEmbryoInformation(ulong femaleId, int eventCode, ulong dairyId, ulong userId)
        {
            var eventChange = _dbContext.EventChangeQueue.FindAll().Where(c => c.DairyCowId == femaleId && c.EventCode == eventCode && c.UserId == userId && c.DairyId == dairyId).ToList().FirstOrDefault();
            if (eventChange == null)
                return false;

            eventChange.EmbryoId = 0;
            _dbContext.EventChangeQueue.Upsert(eventChange);
            return true;
        }

        /// <summary>
        /// Asks the server to reserve the embryo for its recipient and returns the server's boolean
        /// answer. It returns false when offline or when no response was obtained.
        /// </summary>
        public async Task<bool> ReserveEmbryo(ulong dairyId, DairyEmbryo embryo)
        {
            if (!_networkHelper.IsInternetConnectionAvailable)
                return false;

            var contentRequest = new EmbryoReservationDto
            {
                EmbryoId = embryo.Id,
                RecipientId = embryo.RecipientId
            };

            RestResult<bool> valid = null;
            if (await EnsureSessionClient())
                valid = await _morpheusApiClient.Embryos.ReserveAsync(dairyId, contentRequest);

            if (valid != null)
            {
                var result = valid.SuccessValue;
                return result;
            }
            else
                return false;
        }

        /// <summary>
        /// Cancels a reservation on the server. RemoveEventChange calls this without awaiting, so
        /// its result is not used there.
        /// </summary>
        public async Task<bool> ReleaseEmbryo(ulong dairyId, ulong embryoId)
        {
            if (!_networkHelper.IsInternetConnectionAvailable)
                return false;

            RestResult<bool> valid = null;
            if (await EnsureSessionClient())
                valid = await _morpheusApiClient.Embryos.CancelReserveAsync(dairyId, embryoId);

            if (valid != null)
            {
                var result = valid.SuccessValue;
                return result;
            }
            else
                return false;
        }

        /// <summary>
        /// Builds the accepted list from the released codes, then adds the code for each herd
        /// feature flag found in the map, skipping codes already present. All 18 released codes are
        /// also mapped flags, so BULLPEN is the only code a flag can add. Any exception is caught
        /// and ignored.
        /// </summary>
        private void LoadAcceptedEvents()
        {
            try
            {
                var featureFlags = _localStorage?.Herd?.FeatureFlags ?? new List<string>();

                // _releasedEvents is never empty, so every value is present and .Value does not
                // fail here.
                _acceptedEvents = _releasedEvents?.Select(e => (int)e.Value).ToList();

                foreach (var featureFlag in featureFlags)
                {

                    if (_featureFlagEventCodeMapper?.ContainsKey(featureFlag) == true)
                    {
                        var eventCode = (int)_featureFlagEventCodeMapper[featureFlag].Value;
                        if (_acceptedEvents?.Contains(eventCode) == false)
                        {
                            _acceptedEvents?.Add(eventCode);
                        }
                    }

                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Adds event mappings that should be used to enable events based on feature flags
        /// </summary>
        private void InitializeEventFeatureFlagMap()
        {
            // Links each data-entry flag name to its event code. BULLPEN appears here but not in
            // the released list, so it is accepted only when its flag is present.
            _featureFlagEventCodeMapper.Add(TransferEventFlag, StandardEventCode.TRANSFER);
            _featureFlagEventCodeMapper.Add(BullpenEventFlag, StandardEventCode.BULLPEN);
            _featureFlagEventCodeMapper.Add(DiedEventFlag, StandardEventCode.DIED);
            _featureFlagEventCodeMapper.Add(OpenEventFlag, StandardEventCode.OPEN);
            _featureFlagEventCodeMapper.Add(PregEventFlag, StandardEventCode.PREG);
            _featureFlagEventCodeMapper.Add(PrevEventFlag, StandardEventCode.PREV);
            _featureFlagEventCodeMapper.Add(SoldEventFlag, StandardEventCode.SOLD);
            _featureFlagEventCodeMapper.Add(XidEventFlag, StandardEventCode.XID);
            _featureFlagEventCodeMapper.Add(BredEventFlag, StandardEventCode.BRED);
            _featureFlagEventCodeMapper.Add(HeatEventFlag, StandardEventCode.HEAT);
            _featureFlagEventCodeMapper.Add(RecheckEventFlag, StandardEventCode.RECHK);
            _featureFlagEventCodeMapper.Add(OkEventFlag, StandardEventCode.OK);
            _featureFlagEventCodeMapper.Add(MoveEventFlag, StandardEventCode.MOVE);
            _featureFlagEventCodeMapper.Add(FreshEventFlag, StandardEventCode.FRESH);
            _featureFlagEventCodeMapper.Add(DRYEventFlag, StandardEventCode.DRY);
            _featureFlagEventCodeMapper.Add(AbortEventFlag, StandardEventCode.ABORT);
            _featureFlagEventCodeMapper.Add(DNBEventFlag, StandardEventCode.DNB);
            _featureFlagEventCodeMapper.Add(CheckEventFlag, StandardEventCode.CHCK);
            _featureFlagEventCodeMapper.Add(CalfvacEventFlag, StandardEventCode.CALFVAC);
        }
    }
}
