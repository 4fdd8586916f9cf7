/*
 * Declares a queue of event changes for batch entry: changes are queued, then edited by female id,
 * event code, dairy and user, then processed all at once, by event code, or by change id. It also
 * queues pen corrections, reserves and releases embryos, and serves the sires, pens and cow items
 * used while entering events. Processing results come back as a status paired with a string.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.RequestHandler;

namespace Dranovex.Mobile.Domain.Services.Interfaces
{
    public interface IBatchEntryService : IServiceBase
    {
        /// <summary>
        /// Bred events have their own queue call that returns a bool, whereas the general call
        /// below returns an int.
        /// </summary>
        bool QueueBredEventChange(EventChangeData eventChange);

        int QueueEventChange(EventChangeData eventChange);

        List<EventChangeData> GetEventChanges(int eventCode, ulong dairyId, ulong userId);

        IList<EventEntryDefinition> LoadEventDefinitions();

        IList<Sire> GetSires(ulong dairyId, string findBy);

        Task<IList<CowItem>> GetCowItemsAsync(ulong dairyId, ulong dairyCowId);

        IList<Pen> GetPens();

        /// <summary>
        /// Item, protocol and embryo edits each address a queued change by the same key of female
        /// id, event code, dairy id and user id.
        /// </summary>
        bool AddEventItemChange(ulong femaleId, int eventCode, ulong dairyId, ulong userId, ItemChangeData eventItem);

        bool RemoveEventChange(ulong femaleId, int eventCode, ulong dairyId, ulong userId);

        bool RemoveEventItemChange(ulong femaleId, int eventCode, ulong dairyId, ulong userId, int itemNumber);

        Sire GetSiresById(ulong dairyId, ulong id);

        bool AllowBatchEntries();

        Task<Tuple<ProcessChangesStatus, string>> ProcessChangeQueue(int eventCode, ulong dairyId, ulong userId);

        Task<Tuple<ProcessChangesStatus, string>> ProcessChangeQueueById(int eventCode, ulong dairyId, ulong userId, int changeId);

        Task<Tuple<ProcessChangesStatus, string>> ProcessChangeQueue(ulong dairyId, ulong userId);

        /// <summary>
        /// Sets the toBeProcessed flag on the change with that key.
        /// </summary>
        void UpdateEventChangeStatus(ulong femaleId, int eventCode, ulong dairyId, ulong userId, bool toBeProcessed);

        Task<bool> CorrectPenAssignmentAsync(PenCorrectionCow penCorrectionCow);

        /// <summary>
        /// Queueing and immediate correction are separate calls; ProcessPenCorrectionQueueAsync
        /// handles the queued ones.
        /// </summary>
        Task QueuePenCorrectionAsync(PenCorrectionCow penCorrectionCow);

        Task ProcessPenCorrectionQueueAsync();

        bool CalfIdAvalaible(int eventCode, ulong dairyId, ulong userId, string newId);

        bool AddEventProtocol(ulong femaleId, int eventCode, ulong dairyId, ulong userId, ProtocolChangeData protocol);

        bool RemoveEventProtocol(ulong femaleId, int eventCode, ulong dairyId, ulong userId);

        bool AddEmbryoInformation(ulong femaleId, int eventCode, ulong dairyId, ulong userId, ulong embryoId);

        bool RemoveEmbryoInformation(ulong femaleId, int eventCode, ulong dairyId, ulong userId);

        Task<PenCorrectionCow> GetPenCorrectionCowAsync(ulong dairyCowId);

        Task<bool> ReserveEmbryo(ulong dairyId, DairyEmbryo embryo);

        Task<bool> ReleaseEmbryo(ulong dairyId, ulong embryoId);

        Task<IList<CowItem>> GetCowItemAsync(ulong dairyId, ulong dairyCowId, int[] ids);
    }
}
