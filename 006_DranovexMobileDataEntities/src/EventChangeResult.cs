using System.Collections.Generic;
using System.Linq;

namespace Dranovex.Mobile.Data.Entities
{
    /// <summary>
    /// What the event rules say of one entry: rule keys of its errors and warnings, and the values
    /// that some messages show.
    /// </summary>
    public class EventChangeResult
    {
        public EventChangeResult(string animalId)
        {
            AnimalId = animalId;
        }

        public string AnimalId { get; set; }

        /// <summary>
        /// The animal's new id, for an event that renumbers it.
        /// </summary>
        public string NewAnimalId { get; set; }

        public List<string> Errors { get; } = new List<string>();

        public List<string> Warnings { get; } = new List<string>();

        public Dictionary<string, string> CustomMessageParams { get; } = new Dictionary<string, string>();

        public bool HasErrors => Errors.Any();
    }
}
