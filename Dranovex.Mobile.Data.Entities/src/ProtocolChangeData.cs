/*
 * Holds the payload for a protocol change: protocol number and name, an optional pen, the action
 * type, the quarters and a remark-editing flag.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Data.Entities
{
    public class ProtocolChangeData
    {
        public int ProtocolNumber { get; set; }

        /// <summary>
        /// Nullable, so a change may carry no pen number.
        /// </summary>
        public int? PenNumber { get; set; }

        public AnimalTaskType ActionType { get; set; }

        public IList<StandardQuarter> Quarters { get; set; }

        public string ProtocolName { get; set; }
        
        public bool IsRemarkEditable { get; set; }
    }
}
