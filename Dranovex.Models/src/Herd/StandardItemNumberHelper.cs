/*
 * Picks the item number to store: a positive standard number wins, and otherwise the item's own
 * number is used.
 */
namespace Dranovex.Models.Herd
{
    public static class StandardItemNumberHelper
    {
        public static int GetStoredItemNumber(int itemNumber, int? standardItemNumber)
        {
            // For item 12, a standard number of 40 gives 40, while null, 0 or -3 give 12.
            if (standardItemNumber.HasValue && standardItemNumber > 0)
            {
                return standardItemNumber.Value;
            }

            return itemNumber;
        }
    }
}
