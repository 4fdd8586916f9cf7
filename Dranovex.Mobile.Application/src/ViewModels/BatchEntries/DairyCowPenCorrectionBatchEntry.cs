using System;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public enum BatchEntryType
    {
        DairyCowModification,
        PenCorrection
    }

    /// <summary>
    /// A pen correction queued from the worklist screen when an animal is added to the list: the
    /// cow, the pen it is moved to and the pen it was found in.
    /// </summary>
    public class DairyCowPenCorrectionBatchEntry : PenCorrectionCow
    {
        public int CurrentDairyCowId { get; set; }
        public int CurrentWorklistTypeId { get; set; }
        public int DairyCowBatchEntryTypeId { get; set; }
        public ulong DairyId { get; set; }
        public ulong UserId { get; set; }
        public DateTimeOffset TimeStamp { get => DateEntered; set => DateEntered = value; }
        public int CorrectedPenNumber { get => PenNumber; set => PenNumber = value; }
        public ChangeStatus? CurrentWorklistCowStatus { get; set; }
        public int? EventCode { get; set; }
    }
}
