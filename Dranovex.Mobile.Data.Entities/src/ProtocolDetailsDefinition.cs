/*
 * Describes one day's step in a protocol: its day number, a note, the action type and the quarter
 * choices offered.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Data.Entities
{
    public class ProtocolDetailsDefinition
    {
        public int DayNumber { get; set; }

        public string Note { get; set; }

        public AnimalTaskType ActionType { get; set; }
        
        public IList<ChoiceDefinition> Quarters { get; set; }
    }
}
