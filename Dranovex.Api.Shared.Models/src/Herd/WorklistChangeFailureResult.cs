/*
 * Pairs a herd change given in upsert form with a description of its result.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class WorklistChangeFailureResult
    {
        public HerdChangeUpsertDto HerdChange { get; set; }

        public string HerdChangeResultDescription { get; set; }
    }
}
