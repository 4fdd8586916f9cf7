/*
 * Declares the worklist operations a mobile client relies on: fetching and reading open worklists
 * and their cows, keeping queued herd changes and vetlist event changes for each cow, and
 * processing the change queue. Most members identify records by several separate ulong ids such as
 * dairyId, worklistId, userId and dairyCowId, so arguments given in the wrong order still compile.
 * Implementations must also provide the session and token members inherited from IServiceBase.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;

using Dranovex.Mobile.Domain.Services.RequestHandler;
namespace Dranovex.Mobile.Domain.Services.Interfaces
{
    public interface IWorklistService : IServiceBase
    {
        Task FetchOpenWorklistsAsync(ulong dairyId);
        Task<IList<HerdOpenWorklist>> GetOpenWorklistsAsync(ulong dairyId);
        /// <summary>
        /// This overload takes dairyId, userId and worlistId, while the later overload puts
        /// dairyCowId first; every parameter is ulong, so a misordered call compiles against the
        /// wrong overload or ids.
        /// </summary>
        List<EventChangeDataVetlist> GetEventChanges(ulong dairyId, ulong userId, ulong worlistId);
        /// <summary>
        /// Unlike FetchOpenWorklistsAsync, it needs the WorklistType as well as the id and reports
        /// its outcome as a bool.
        /// </summary>
        Task<bool> FetchList(ulong dairyId, WorklistType worklistType, ulong worklistId);
        Task<HerdWorklist> GetWorklist(ulong dairyId, ulong worklistId);
        Task<HerdWorklist> GetWorklistByDate(ulong dairyId, ulong worklistId, DateTimeOffset date);
        Task UpdateWorklistCowAsync(WorklistCow cow, ulong dairyId, ulong worklistId);
        Task InsertWorklistCowAsync(WorklistCow cow, ulong dairyId, ulong worklistId);
        Task<HerdWorklistStatus> GetWorklistStatusAsync(ulong dairyId, ulong worklistId);
        Task<IList<HerdChange>> GetWorklistChangesAsync(ulong dairyId, ulong worklistId);
        /// <summary>
        /// Needs a HerdWorklist besides the ids; GetWorklist and GetWorklistByDate are the members
        /// here that return one.
        /// </summary>
        Task ReconcileWorklistChangesAsync(ulong dairyId, ulong worklistId, ulong userId, HerdWorklist herdWorklist);
        /// <summary>
        /// Queueing and removing are synchronous and return bool, whereas DeleteOpenWorklistChange
        /// must be awaited.
        /// </summary>
        bool QueueWorklistChange(HerdChangeUpsert herdChange);
        bool RemoveWorklistChange(HerdChangeUpsert herdChange);
        Task DeleteOpenWorklistChange(ulong dairyId, ulong worklistId, ulong dairyCowId);
        void DeleteQueuedWorklistChange(ulong dairyId, ulong worklistId, ulong dairyCowId);
        /// <summary>
        /// The overloads differ only by worklistId: this one yields a Dictionary&lt;ulong,
        /// bool&gt;, the other a plain Task, and callers that omit tryAgain pass false.
        /// </summary>
        Task<Dictionary<ulong, bool>> ProcessChangeQueue(ulong dairyId, ulong worklistId, ulong userId, bool tryAgain = false);
        Task ProcessChangeQueue(ulong dairyId, ulong userId, bool tryAgain = false);
        Task<bool> CloseOpenWorklistChanges(ulong dairyId, ulong worklistId);
        /// <summary>
        /// statusList is required here but optional in GetWorklistChanges, where omitting it passes
        /// null.
        /// </summary>
        List<HerdChange> GetUserWorklistChanges(ulong dairyId, ulong worklistId, ulong userId, List<ChangeStatus> statusList); 
        List<HerdChange> GetWorklistChanges(ulong dairyId, ulong worklistId, List<ChangeStatus> statusList = null);
        /// <summary>
        /// Callers that omit penNumber pass -1.
        /// </summary>
        List<HerdChangeUpsert> GetQueuedWorklistChanges(ulong dairyId, ulong worklistId, int penNumber = -1);
        List<EventChangeDataVetlist> GetEventChanges(ulong dairyCowId, ulong dairyId, ulong userId, ulong worlistId);
        EventChangeDataVetlist GetEventChange(ulong dairyCowId, ulong dairyId, ulong userId, ulong worlistId, int eventCode);
        bool AddEventChange(EventChangeDataVetlist eventChange);
        bool RemoveEventChange(EventChangeDataVetlist eventChange);
        /// <summary>
        /// Unlike GetEventChange, this overload and RemoveEventChanges identify changes without a
        /// worklist id.
        /// </summary>
        bool RemoveEventChange(ulong dairyCowId, ulong dairyId, ulong userId, int eventCode);
        bool RemoveEventChanges(ulong dairyCowId, ulong dairyId, ulong userId);
        Task<bool> UpdateHerdChange(ulong dairyId, ulong worklistId, ulong changeId, HerdChangeUpsert change);
        bool SetPendingEvent(ulong changeId);
        /// <summary>
        /// currentPenId is nullable while penNumber is not, so a pen number can be given without a
        /// current pen id.
        /// </summary>
        Task UpdatePenNumberOnChangeAsync(ulong dairyCowId, ulong userId, ulong dairyId, ulong worklistId, ulong? currentPenId, int penNumber);
        Task<IList<Pen>> GetPensByWorklist(ulong dairyId, ulong worklistId);
        void ClearEventChanges(ulong dairyCowId, ulong dairyId, ulong userId);
        void AddEventChanges(System.Collections.Generic.IEnumerable<EventChangeDataVetlist> events);
        Task<HerdOpenWorklist> GetWorklistWithDetails(ulong dairyId, ulong worklistId);
        void AddWorklistWithDetails(HerdOpenWorklist openWorklist);
        bool HasWorklistDetails(HerdOpenWorklist openWorklist);
        
        List<Responsible> GetResponsibles(ulong dairyId);
        Task<bool> LoadResponsibles(ulong dairyId);

        Task<bool> LoadProtocolPlans(ulong dairyId);

        /// <summary>
        /// Exposed read-only, so callers can observe it but only the implementation sets it.
        /// </summary>
        bool IsUpdatingWorklist { get; }

        Task UpdateListWithAnimalDetails(WorklistCow cow);

        void ExecuteUndoAnimalAction(WorklistCow cow);

        void RemoveFileWithAnimals(WorklistCow cow);

        /// <summary>
        /// dairyId and currentDairyId are adjacent ulong parameters, so swapping them still
        /// compiles.
        /// </summary>
        Task DeleteQueueItemByCow(ulong dairyId, ulong worklistId, ulong currentDairyId, ulong dairyCowId, ulong userId);

        Task<WorklistCow> FindCowFromWorklist(ulong dairyCowId, ulong dairyId, ulong worklistId, WorklistType listType);

        Task GetLuidFilters(ulong dairyId);
    }
}
