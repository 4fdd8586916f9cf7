/*
 * Holds one cow queued for a pen correction, with the target pen, the pen it is in now, the
 * processing flag, entry date and mode.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Data.Entities
{
    public class PenCorrectionCow
    {
        public Guid Id { get; set; }

        public Cow Cow { get; set; }
        
        public int PenNumber { get; set; }
        
        public ulong PenId { get; set; }
        
        public bool IsProcessed { get; set; }
        
        public DateTimeOffset DateEntered { get; set; }
        
        public string DisplayIdentityNumber { get; set; }
        
        /// <summary>
        /// Kept beside PenNumber, so the cow's present pen and its target pen can both be held at
        /// once.
        /// </summary>
        public int CurrentPenNumber { get; set; }
        
        public PenCorrectionMode Mode { get; set; }
    }
}
