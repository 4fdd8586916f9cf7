/*
 * Holds one pen move for a cow: when it was recorded and when it took place, its type, the
 * responsible technician, the cow's lactation, days in milk and age, the source and target pens,
 * days in pen and a current-pen flag.
 */
using NodaTime.Extensions;
using Dranovex.Api.Shared.Extensions;
using Dranovex.Models.Herd;
using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowPenTransferDto
    {
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset TransferDate { get; set; }
        public CowPenTransferType TransferType { get; set; }
        public DairyTechnicianDto Responsible { get; set; }
        public byte LactationNumber { get; set; }
        public int DaysInMilk { get; set; }
        public int AgeInDays { get; set; }
        public ulong FromPenId { get; set; }
        public ulong ToPenId { get; set; }

        public string FromPremiseId { get; set; }
        public ushort FromPenNumber { get; set; }
        public ushort ToPenNumber { get; set; }
        public int DaysInPen { get; set; }
        /// <summary>
        /// Source is typed as object, so a value of any kind can be attached.
        /// </summary>
        public object Source { get; set; }
        public bool IsCurrentPen { get; set; }
    }
}
