/*
 * Holds lactation totals and 305- and 365-figures for milk, fat, protein and solids, plus a
 * CarCode string. The figures are nullable integers, so an absent figure stays null and does not
 * become 0.
 */
namespace Dranovex.Models.Herd
{
    public class ExtendedTestdayData
    {
        public int? LactationTotalMilk { get; set; }
        public int? LactationTotalFat { get; set; }
        public int? LactationTotalProtein { get; set; }
        public int? LactationTotalSolids { get; set; }
        public int? Milk305 { get; set; }
        public int? Fat305 { get; set; }
        public int? Protein305 { get; set; }
        public int? Solids305 { get; set; }
        public int? Milk365 { get; set; }
        public int? Fat365 { get; set; }
        public int? Protein365 { get; set; }
        public int? Solids365 { get; set; }
        public string CarCode { get; set; }
    }
}
