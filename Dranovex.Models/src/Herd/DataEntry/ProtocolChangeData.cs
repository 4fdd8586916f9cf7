using System.Collections.Generic;

namespace Dranovex.Models.Herd.DataEntry
{
    /// <summary>
    /// A protocol started on a cow by a data-entry event; a null PenNumber keeps the cow's pen.
    /// </summary>
    public class ProtocolChangeData
    {
        public int ProtocolNumber { get; set; }

        public int? PenNumber { get; set; }

        public AnimalTaskType ActionType { get; set; }

        public IList<StandardQuarter> Quarters { get; set; }
    }
}
