/*
 * Patch body for an animal task that holds only one optional action status.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class AnimalTaskActionStatusPatchDto
    {
        public ActionStatus? ActionStatus { get; set; }
    }
}
