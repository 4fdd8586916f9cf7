/*
 * Pairs a herd change with a description of its result.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class WorklistChangeSuccessResult
    {
        public HerdChangeDto HerdChange { get; set; }

        public string HerdChangeResultDescription { get; set; }
    }
}
