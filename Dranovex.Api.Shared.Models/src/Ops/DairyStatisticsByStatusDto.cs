/*
 * Counts of non-deleted, deleted and non-discoverable dairies in one result.
 */
namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyStatisticsByStatusDto
    {
        public int NonDeletedDairyCount { get; set; }
        public int DeletedDairyCount { get; set; }
        public int NonDiscoverableDairyCount { get; set; }
    }
}
