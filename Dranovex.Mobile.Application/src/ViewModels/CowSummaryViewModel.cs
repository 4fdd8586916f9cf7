/*
 * Wraps a Cow entity and fixes a localized status text once at construction, while SearchBy is a
 * settable string carried alongside for callers.
 */
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class CowSummaryViewModel
    {
        public CowSummaryViewModel(Cow cowSummary)
        {
            Cow = cowSummary;

            // A sold date takes priority over the Alive flag, so a sold cow never shows as alive.
            if (cowSummary.SoldDate.HasValue)
            {
                Status = LocalizedResources.Cow_Sold;
            }
            else if (cowSummary.Alive)
            {
                Status = LocalizedResources.Cow_Alive;
            }
            else
            {
                Status = LocalizedResources.Cow_Dead;
            }
        }

        public Cow Cow { get; }
        public string Status { get; }

        public string SearchBy { get; set; }
    }
}
