/*
 * Filters task items by search text, matching against the identifier type the user selected. Each
 * matching item is changed in place: its SearchBy and DisplayIdenfityNumber are set, and a new
 * list holding the same instances is returned. For the dot-ID case, the herd service's DotIdFactor
 * decides whether the display cow number or the raw cow number is matched.
 */
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.Helpers.Tasks
{
    public class FilterHelper
    {
        IHerdService _herdService;
        public FilterHelper(IHerdService herdService)
        {
            _herdService = herdService;
        }
        #region Filtering Tasks
        /// <summary>
        /// currentIdentifierSelected is dereferenced, so it must not be null. If its
        /// StandardItemNumber matches none of the six branches, an empty list is returned. A null,
        /// empty or whitespace findBy lets every item through.
        /// </summary>
        public IList<TaskItemViewModel> ApplyTaskFiltering(string findBy, CowItemDefinition currentIdentifierSelected, CowItemDefinition currentIdentifierByDefault, IList<TaskItemViewModel> searchSource)
        {
            // Turns a decimal comma into a dot, so typing "12,3" can match a display number
            // "12.3"; a null findBy stays null.
            findBy = findBy?.Replace(",", ".");
            var taskByCowIds = new List<TaskItemViewModel>();
            //filter by cow id
            if (currentIdentifierSelected.StandardItemNumber == (int)StandardItemNumber.ID) //dot id
            {
                // With DotIdFactor above zero, the text is prefix-matched against
                // DisplayCowNumber, and a null value never matches; otherwise it is matched
                // against CowNumber, so "12" matches cow 125. The display value uses
                // DisplayCowNumber only if the default identifier is also ID.
                taskByCowIds = searchSource.Where(c => string.IsNullOrWhiteSpace(findBy) || (_herdService.DotIdFactor > 0 ? (c.DisplayCowNumber?.StartsWith(findBy) ?? false) : c.CowNumber.ToString().StartsWith(findBy)))
                                                    .Select(c =>
                { c.SearchBy = findBy; c.DisplayIdenfityNumber = (_herdService.DotIdFactor > 0 && currentIdentifierByDefault.StandardItemNumber == (int)StandardItemNumber.ID) ? (c.DisplayCowNumber?.ToString() ?? "-") : (c.CowNumber.ToString() ?? "-"); return c; }).ToList();

            }
            else if (currentIdentifierSelected.StandardItemNumber == (int)StandardItemNumber.BNAME) //Cow Name
            {
                // Case-insensitive prefix match; items with a blank name are excluded unless
                // findBy is empty.
                taskByCowIds = searchSource.Where(c => string.IsNullOrWhiteSpace(findBy) || ((!string.IsNullOrWhiteSpace(c.CowName) && c.CowName.ToLower().StartsWith(findBy.ToLower()))))
                                                    .Select(c => { 
                                                        c.SearchBy = findBy; c.DisplayIdenfityNumber = c.CowName;  return c; }).ToList();
            }
            else if (currentIdentifierSelected.StandardItemNumber == (int)StandardItemNumber.REG) // Iso-ID
            {
                // Uses Contains rather than StartsWith, so the text may appear anywhere in the
                // Iso-ID, ignoring case.
                taskByCowIds = searchSource.Where(c => string.IsNullOrWhiteSpace(findBy) || ((!string.IsNullOrWhiteSpace(c.IsoId) && c.IsoId.ToLower().Contains(findBy.ToLower()))))
                                                    .Select(c => { c.SearchBy = findBy; c.DisplayIdenfityNumber = c.IsoId; return c; }).ToList();
            }
            else if (currentIdentifierSelected.StandardItemNumber == (int)StandardItemNumber.CNTL) // Control Number
            {
                // Only items with a control number are matched, by prefix. A value of 0 is shown
                // as "-", and a missing number leaves the display text null.
                taskByCowIds = searchSource.Where(c => string.IsNullOrWhiteSpace(findBy) || (!string.IsNullOrWhiteSpace(c.ControlNumber?.ToString()) && c.ControlNumber.HasValue ? c.ControlNumber.ToString().ToLower().StartsWith(findBy.ToLower()) : false))
                                                    .Select(c => { c.SearchBy = findBy; c.DisplayIdenfityNumber = c.ControlNumber == 0 ? "-" : c.ControlNumber?.ToString(); return c; }).ToList();
            }
            else if (currentIdentifierSelected.StandardItemNumber == (int)StandardItemNumber.EID) // Electronic id
            {
                // Substring match ignoring case, like the Iso-ID branch.
                taskByCowIds = searchSource.Where(c => string.IsNullOrWhiteSpace(findBy) || ((!string.IsNullOrWhiteSpace(c.ElectronicId) && c.ElectronicId.ToLower().Contains(findBy.ToLower()))))
                                                    .Select(c => { c.SearchBy = findBy; c.DisplayIdenfityNumber = c.ElectronicId; return c; }).ToList();
            }
            else if (currentIdentifierSelected.StandardItemNumber == (int)StandardItemNumber.VISID) //VisibleId
            {
                // Case-insensitive prefix match on VisibleId.
                taskByCowIds = searchSource.Where(c => string.IsNullOrWhiteSpace(findBy) || ((!string.IsNullOrWhiteSpace(c.VisibleId) && c.VisibleId.ToLower().StartsWith(findBy.ToLower()))))
                                                   .Select(c => { c.SearchBy = findBy; c.DisplayIdenfityNumber = c.VisibleId; return c; }).ToList();
            }
            // The items are the same references as in searchSource, so the SearchBy and display
            // values set above are also visible through the source list.
            return taskByCowIds;
        }
        #endregion
    }
}
