/*
 * Builds the list of protocol events that are currently active for a cow, and keeps protocol tasks
 * in step between a local database and a remote API. GetActiveProtocols fetches the cow's events
 * through the herd service and matches each protocol event to an enabled definition. The private
 * helpers then work out its day counters, status, details and sound cues, collecting the sounds
 * into a field that each call resets. Task updates are written locally first and marked
 * unsynchronized, then pushed to the API when a connection exists; ProcessPendingTasks replays any
 * rows still unsynchronized. Protocol definitions come from the API, falling back to local
 * storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Api.Client;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Mobile.Data.Context;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.LocalStorage;
using Dranovex.Mobile.Domain.Models;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Domain.Services.RequestHandler;
using Dranovex.Mobile.Infrastructure.Network;
using Dranovex.Models;
using Dranovex.Models.Herd;
using Dranovex.Models.Sorting;
using Mapper = Dranovex.Mobile.Domain.Mapper.Mapper;

namespace Dranovex.Mobile.Domain.Services
{
    public class ProtocolService : ServiceBase, IProtocolService
    {
        /// <summary>
        /// Placeholder shown when the technician name or the days summary is not available.
        /// </summary>
        private const string EmptyData = "-";
        /// <summary>
        /// Note text that GetDetailsToShow inserts on the last active day of a protocol that has
        /// recheck days.
        /// </summary>
        private const string RECHECK = "RECHECK";

        private readonly IMorpheusApiClient _morpheusApiClient;
        private readonly ILocalStorage _localStorage;
        private readonly IHerdService _herdService;
        private readonly INetworkHelperProxy _networkHelper;
        private readonly LocalDbContext _dbContext;
        /// <summary>
        /// Sound cues gathered across all protocol events of one GetActiveProtocols call. It is
        /// reassigned at the start of each call, so every item returned by that call references
        /// this same list.
        /// </summary>
        private IList<HospitalListSounds> _protocolSounds;

        public ProtocolService(IMorpheusApiClient morpheusApiClient,
                               ILocalStorage localStorage, IHerdService herdService,
                               MorpheusAuthenticationHelper morpheusAuthenticationHelper,
                               IRequestHandler requestHandler,
                               INetworkHelperProxy networkHelper,
                               LocalDbContext dbContext) : base(morpheusAuthenticationHelper, requestHandler)
        {
            _morpheusApiClient = morpheusApiClient;
            _localStorage = localStorage;
            _herdService = herdService;
            _networkHelper = networkHelper;
            _dbContext = dbContext;
        }

        public object ProtocolsDefinitions { get; private set; }

        /// <summary>
        /// Returns one item per protocol event whose number matches an enabled definition, newest
        /// event first because events are ordered by date descending. Any exception thrown while
        /// fetching or processing is caught, and an empty list is returned instead.
        /// </summary>
        public async Task<List<ProtocolEventItem>> GetActiveProtocols(ulong dairyId, ulong dairyCowId,
                                                                       int currentLactation, DateTimeOffset? milkDate,
                                                                       DateTimeOffset? beefDate,
                                                                       List<ProtocolDefinition> protocolDefinitions)
        {
            try
            {
                var activeProtocols = new List<ProtocolEventItem>();
                _protocolSounds = new List<HospitalListSounds>();

                var res = await _herdService.FetchCowEventsAsync(dairyId, dairyCowId, currentLactation);
                var cowEvents = res.SuccessValue.OrderByDescending(e => e.EventDate);

                foreach (var eventCow in cowEvents)
                {
                    var protocolDetails = eventCow.EventDetails as ProtocolEventDetailsDto;

                    if (protocolDetails != null)
                    {
                        // An event with protocol number 0 never matches a definition, so it is
                        // skipped.
                        var protocolDefinition =
                            protocolDefinitions.FirstOrDefault(p => protocolDetails.ProtocolNumber != 0 &&
                                                                    p.ProtocolNumber ==
                                                                    protocolDetails?.ProtocolNumber);
                        if (protocolDefinition != null && protocolDefinition.IsEnabled)
                        {
                            // The day count is 1-based and uses the full elapsed time, truncated.
                            // An event 20 hours ago gives 0.83 days, truncated to 0, so day 1; an
                            // event 2.5 days ago gives 2 + 1 = 3.
                            var currentDay = (int)(DateTimeOffset.Now - eventCow.EventDate).TotalDays + 1;

                            var detailsWithNotes = protocolDefinition.Details?.Where(c => !string.IsNullOrEmpty(c.Note)).ToList();

                            // The latest day that carries a note, or 0 when no detail has a note.
                            var maxDayNumber = detailsWithNotes.Count > 0 ? detailsWithNotes.Max(x => x.DayNumber) : 0;
                            // Length of the active window: the larger of duration plus recheck
                            // days and the last noted day. With duration 5 and recheck 2 it is 7,
                            // unless notes run to day 9, which makes it 9.
                            var activeDays = Math.Max(protocolDefinition.DurationInDays + protocolDefinition.RecheckDays, maxDayNumber);

                            // Last treatment day, inclusive. An event on date D with duration 3
                            // ends on D+2; a duration of 0 or 1 ends on D itself.
                            var eventDatePlusDurationInDays = protocolDefinition.DurationInDays > 1
                                                                  ? eventCow.EventDate.AddDays(
                                                                      protocolDefinition.DurationInDays - 1)
                                                                  : eventCow.EventDate;

                            // True while today's calendar date lies between the event date and the
                            // event date plus activeDays - 1.
                            var isEnabled = GetActiveProtocolState(eventCow.EventDate, activeDays);

                            
                            // The animal is in treatment when the duration is non-zero and today
                            // falls between the event date and the last treatment day. Dates are
                            // compared as calendar dates taken from each value's own offset.
                            var isInTreatmentRange = protocolDefinition.DurationInDays != 0 &&
                                                     DateTimeOffset.Now.DateTime.Date >= eventCow.EventDate.DateTime.Date &&
                                                     DateTimeOffset.Now.DateTime.Date <= eventDatePlusDurationInDays.DateTime.Date;

                            // Checked applies outside the treatment range when a milk date exists
                            // and lies after today.
                            var showCheckedIcon = !isInTreatmentRange && milkDate.HasValue &&
                                                  milkDate.Value.DateTime.Date > DateTimeOffset.Now.DateTime.Date;

                            // Shows day over duration, for example "3:5" on day 3 of a 5-day
                            // protocol. Once the day passes the duration, or the protocol is
                            // inactive, it shows the placeholder.
                            var daysSummary = isEnabled && protocolDefinition.DurationInDays >= currentDay
                                                  ? currentDay + ":" + protocolDefinition.DurationInDays
                                                  : EmptyData;

                            // Appends to the shared _protocolSounds list, so cues raised by any
                            // event appear on every item built in this call.
                            GetSoundsToReproduce(isInTreatmentRange, currentDay, milkDate, beefDate, isEnabled);

                            var activeProtocol = new ProtocolEventItem()
                            {
                                Date = eventCow.EventDate,
                                Remark = eventCow.Remark,
                                Details = GetDetailsToShow(eventCow.EventDate, protocolDefinition, currentDay, activeDays),
                                TechnicianName = eventCow.Responsible != null ? eventCow.Responsible?.Name : EmptyData,
                                EventName = eventCow.Name,
                                DaysSummary = daysSummary,
                                IsEnabled = isEnabled,
                                CurrentDay = currentDay,
                                SoundsToReproduce = _protocolSounds,
                                ProtocolName = protocolDefinition.Name
                            };

                            // InTreatment takes precedence over Checked. When neither holds,
                            // ProtocolStatus keeps its default value.
                            if (isInTreatmentRange)
                            {
                                activeProtocol.ProtocolStatus = ProtocolStatus.InTreatment;
                            }
                            else if (showCheckedIcon)
                            {
                                activeProtocol.ProtocolStatus = ProtocolStatus.Checked;
                            }

                            activeProtocols.Add(activeProtocol);
                        }
                    }
                }

                return activeProtocols;
            }
            catch
            {
                return new List<ProtocolEventItem>();
            }
        }

        /// <summary>
        /// Requests every definition in a single page (page 0, size int.MaxValue). It falls back to
        /// the stored herd protocols when the result is null or unsuccessful; a successful result
        /// with no items gives null.
        /// </summary>
        public async Task<IList<ProtocolDefinition>> GetProtocolsAsync(ulong dairyId)
        {
            var result = await CallApi(() => _morpheusApiClient.ProtocolDefinitions.GetProtocolDefinitionsAsync(dairyId,new ProtocolDefinitionsQueryDto(){Page = 0, PageSize = int.MaxValue }));

            return result?.IsSuccessResult == true
                       ? result.SuccessValue?.Items?.Select(p => Mapper.Mapper.ToProtocols(p)).ToList()
                       : _localStorage.Herd.Protocols;
        }

        /// <summary>
        /// Local-first update: the row is stored as unsynchronized before any network call, so an
        /// offline or failed push leaves it for ProcessPendingTasks. The method returns true
        /// whenever it does not throw, including when offline and when the API reports failure.
        /// </summary>
        public async Task<bool> UpdateProtocolActionAsync(ProtocolAction protocolAction)
        {
            protocolAction.Synchronized = false;
            //Update local database
            _dbContext.TodayTasks(protocolAction.DairyId).DeleteMany(tl =>
                                                                     tl.DairyId == protocolAction.DairyId &&
                                                                     tl.ProtocolPlanId ==
                                                                     protocolAction.ProtocolPlanId &&
                                                                     tl.TaskId == protocolAction.TaskId);
            // Rows with the same dairy, protocol plan and task ids are deleted before this upsert,
            // so the stored row is the pending copy.
            _dbContext.TodayTasks(protocolAction.DairyId).Upsert(protocolAction);

            if (!_networkHelper.IsInternetConnectionAvailable)
                return true;

            // Unlike the reads, this call is not wrapped in CallApi, so its exceptions reach the
            // caller; ProcessPendingTasks catches them.
            var responseProtocolUpdate = await _morpheusApiClient.AnimalTasks.UpdateAsync(protocolAction.DairyId, protocolAction.TaskId, Mapper.Mapper.ToAnimalTaskUpdateDto(protocolAction));
            if (responseProtocolUpdate.IsSuccessResult)
            {
                // Only a successful response rewrites the row, flagged as synchronized, through
                // the same delete-and-upsert.
                protocolAction.Synchronized = true;
                _dbContext.TodayTasks(protocolAction.DairyId).DeleteMany(tl =>
                                                                         tl.DairyId == protocolAction.DairyId &&
                                                                         tl.ProtocolPlanId ==
                                                                         protocolAction.ProtocolPlanId &&
                                                                         tl.TaskId == protocolAction.TaskId);
                _dbContext.TodayTasks(protocolAction.DairyId).Upsert(protocolAction);
            }

            return true;
        }


        public List<ProtocolPlan> GetProtocolPlans(ulong dairyId)
        {
            // Returns null when FindAll yields null.
            var protocolPlans = _dbContext.ProtocolPlans(dairyId).FindAll();
            return protocolPlans?.ToList();
        }

        public List<ProtocolAction> GetTodayTask(ulong dairyId)
        {
            // Includes both synchronized and pending rows of the dairy.
            var task = _dbContext.TodayTasks(dairyId).FindAll()?.Where(x => x.DairyId == dairyId).ToList();
            return task;
        }

        public async Task<List<ProtocolAction>> GetCowOpenTaskAsync(ulong dairyId, ulong dairyCowId)
        {
            // Fetches the cow's open tasks for today in one page. Each task is mapped with the
            // cow's data from local storage.
            var result = await CallApi(() => _morpheusApiClient.AnimalTasks.GetTodaysTasksAsync(dairyId,
                                                                                          new AnimalTaskQueryDto
                                                                                          {
                                                                                              DairyCowIds =
                                                                                                  new List<ulong>
                                                                                                  { dairyCowId },
                                                                                              PageSize = int.MaxValue
                                                                                          }));

            // An unsuccessful result gives an empty list; a successful one without items gives
            // null.
            var tasks = result.IsSuccessResult ? result.SuccessValue?.Items?.Select(x => ToProtocolAction(x)).ToList() : new List<ProtocolAction>();

            return tasks;
        }

        /// <summary>
        /// Local-only bulk write. Rows are stored with whatever Synchronized flag they carry, and
        /// no API call is made. The first exception returns false, and rows written before it stay
        /// written.
        /// </summary>
        public bool UpdateProtocolActionsStatus(ulong dairyId, IList<ProtocolAction> protocolActions)
        {
            try
            {
                foreach (var protocolAction in protocolActions)
                {
                    //Update local database
                    _dbContext.TodayTasks(dairyId).DeleteMany(tl =>
                                                              tl.DairyId == protocolAction.DairyId &&
                                                              tl.ProtocolPlanId ==
                                                              protocolAction.ProtocolPlanId &&
                                                              tl.TaskId == protocolAction.TaskId);
                    _dbContext.TodayTasks(dairyId).Upsert(protocolAction);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false when offline, without touching anything. Pending rows are read up front
        /// and pushed one at a time in order, and each success rewrites its row as synchronized. An
        /// exception stops the loop and returns false, leaving later rows pending. An unsuccessful
        /// API result does not throw, so the method still returns true.
        /// </summary>
        public async Task<bool> ProcessPendingTasks(ulong dairyId)
        {
            if (!_networkHelper.IsInternetConnectionAvailable)
                return false;

            var pendingChanges = _dbContext.TodayTasks(dairyId).FindAll().Where(x => x.DairyId == dairyId && x.Synchronized == false).ToList();

            try
            {
                foreach (var task in pendingChanges)
                    await UpdateProtocolActionAsync(task);
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Returns the definition's notes for currentDay. On the last day of the active window of a
        /// protocol with recheck days, a RECHECK entry is put first. With activeDays 7 and event
        /// date D, that entry appears on D+6.
        /// </summary>
        IList<ProtocolDetailsDefinition> GetDetailsToShow(DateTimeOffset eventDate,
                                                           ProtocolDefinition protocolDefinition, int currentDay,
                                                           int activeDays)
        {
            var result = protocolDefinition.Details.Where(x => currentDay == x.DayNumber && !string.IsNullOrEmpty(x.Note)).ToList();

            // An activeDays value of 0 means there is no window, so no recheck is added.
            if (activeDays != 0 && protocolDefinition.RecheckDays > 0)
            {
                var eventDatePlusDurationInDays = activeDays > 1
                                                      ? eventDate.AddDays(activeDays - 1)
                                                      : eventDate;

                if (DateTimeOffset.Now.DateTime.Date == eventDatePlusDurationInDays.DateTime.Date)
                {
                    result.Insert(0, new ProtocolDetailsDefinition
                    {
                        DayNumber = currentDay,
                        Note = RECHECK
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// activeDays 0 always gives false; activeDays 1 matches only the event date itself.
        /// </summary>
        bool GetActiveProtocolState(DateTimeOffset eventDate, int activeDays)
        {
            var eventDatePlusDurationInDays = activeDays > 1
                                                  ? eventDate.AddDays(activeDays - 1)
                                                  : eventDate;

            return activeDays != 0 && DateTimeOffset.Now.DateTime.Date >= eventDate.DateTime.Date &&
                   DateTimeOffset.Now.DateTime.Date <= eventDatePlusDurationInDays.DateTime.Date;
        }


        /// <summary>
        /// Each cue is added at most once per call. ToInject needs currentDay 0 or below, meaning
        /// the event is at least a full day ahead of now. ToTreat is added while the animal is in
        /// treatment, and ToCheck after treatment when the milk date is still in the future.
        /// </summary>
        void GetSoundsToReproduce(bool treatThisAnimal, int currentDay, DateTimeOffset? milkDate,
                                   DateTimeOffset? beefDate, bool isActive)
        {
            if (isActive)
            {
                if (currentDay <= 0)
                    if (!_protocolSounds.Contains(HospitalListSounds.ToInject))
                        _protocolSounds.Add(HospitalListSounds.ToInject);

                if (isActive & treatThisAnimal)
                    if (!_protocolSounds.Contains(HospitalListSounds.ToTreat))
                        _protocolSounds.Add(HospitalListSounds.ToTreat);

                if (!treatThisAnimal && milkDate.HasValue &&
                    milkDate.Value.DateTime.Date > DateTimeOffset.Now.DateTime.Date)
                    if (!_protocolSounds.Contains(HospitalListSounds.ToCheck))
                            _protocolSounds.Add(HospitalListSounds.ToCheck);
            }

            // SynchMilk and SynchBeef are checked even for inactive protocols. They fire on the
            // day the milk or beef date equals today, provided the animal is not in treatment.
            if (!treatThisAnimal && milkDate.HasValue && milkDate.Value.DateTime.Date == DateTimeOffset.Now.DateTime.Date)
                if (!_protocolSounds.Contains(HospitalListSounds.SynchMilk))
                        _protocolSounds.Add(HospitalListSounds.SynchMilk);

            if (!treatThisAnimal && beefDate.HasValue && beefDate.Value.DateTime.Date == DateTimeOffset.Now.DateTime.Date)
                if (!_protocolSounds.Contains(HospitalListSounds.SynchBeef))
                        _protocolSounds.Add(HospitalListSounds.SynchBeef);
        }

        /// <summary>
        /// Looks up the cow's details in the local herd by the task's cow id.
        /// </summary>
        private ProtocolAction ToProtocolAction(AnimalTaskDto x)
            => Mapper.Mapper.ToProtocolAction(x, _localStorage.Herd.GetCow(x.DairyCowId));

    }
}
