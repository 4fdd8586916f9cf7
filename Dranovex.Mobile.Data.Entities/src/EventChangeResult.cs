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

        /// <summary>
        /// With neither errors nor warnings the entry goes on without asking the user.
        /// </summary>
        public bool ReadyToProcess => !HasErrors && !Warnings.Any();

        /// <summary>
        /// The rule key of the first error, else of the first warning.
        /// </summary>
        public string GetMessage() => HasErrors ? Errors.FirstOrDefault() : Warnings.FirstOrDefault();
    }
}
