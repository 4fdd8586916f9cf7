/*
 * Holds one row of user counts in RowNum, Dairy0, Dairy1, Dairy2 and Dairy3Plus, each defaulting
 * to 0.
 */
namespace Dranovex.Api.Shared.Models.Ops {
    public class UserDairyCountsDto {
        public int RowNum { get; set; }
        public int Dairy0 { get; set; }
        public int Dairy1 { get; set; }
        public int Dairy2 { get; set; }
        public int Dairy3Plus { get; set; }
    }
}
