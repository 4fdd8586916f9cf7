/*
 * Carries the fields that can be changed on an existing protocol action: status, type, action data
 * and three flags.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Data.Entities
{
    public class ProtocolActionPatch
    {
        public ActionStatus ActionStatus { get; set; }

        public AnimalTaskType ActionType { get; set; }

        public ProtocolActionData ActionData { get; set; }

        public bool IsDeleted { get; set; }

        public bool IsRequired { get; set; }

        public bool IsCancelled { get; set; }
    }
}
