/*
 * Paged, text-filtered dairy query for features, adding an optional assigned state and a
 * consultant name.
 */
namespace Dranovex.Models.Query
{
    public class FeatureDairyFilteredQuery : StringFilteredQuery
    {
        public FeatureDairyFilteredQuery(int pageSize, int currentPage, string find, bool? isAssigned, string consultantName) : base(pageSize, currentPage, find)
        {
            IsAssigned = isAssigned;
            ConsultantName = consultantName;
        }

        /// <summary>
        /// Can be true, false or null; it is get-only, unlike ConsultantName, so it is fixed at
        /// construction.
        /// </summary>
        public bool? IsAssigned { get; }
        public string ConsultantName { get; set; }
    }
}
