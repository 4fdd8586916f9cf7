/*
 * Create payload for an animal task: the base task fields plus premise identifiers and untyped
 * action data.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class AnimalTaskCreateDto : BaseAnimalTask
    {
        public ulong? OnPremiseId { get; set; }
        public string PremiseId { get; set; }        
        public object ActionData { get; set; }
    }
}
