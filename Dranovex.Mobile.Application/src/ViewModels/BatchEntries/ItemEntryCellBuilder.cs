/*
 * Builds and refills the row cells for a batch event entry screen. GetCellItemEntry makes a fresh
 * list: an identity cell with id 0, then a protocol cell with id 1 when the event has protocols,
 * then one cell per item definition with ids counting on from there. GetPrePopulatedCellItemEntry
 * does not build cells. It writes titles and values from the event's Items into the cells already
 * held in eventChangeItem.Cells, so it depends on that same order, with index 0 for identity and
 * index 1 for the protocol cell. Both methods share one action dispatcher, which supplies each
 * cell's action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Mobile.Application.ViewModels.BatchEntries.ItemEntryBuilder;
using Dranovex.Mobile.Application.ViewModels.BatchEntries.Protocols;
using MvvmCross.Commands;
using Dranovex.Mobile.Data;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using static Dranovex.Mobile.Application.Extensions.EnumExtensions;
using Dranovex.Mobile.Application.Helpers;
using NodaTime;
using Dranovex.Mobile.Application.Navigation;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class ItemEntryCellBuilder
    {
        const int Id                    = 0;
        /// <summary>
        /// Lactation 0 means heifer, and any lactation of 1 or more counts as adult, which is why
        /// the adult checks below use &gt;=.
        /// </summary>
        const int HeiferLactation       = 0;
        const int AdultLactation        = 1;
        /// <summary>
        /// Marker looked for in the first protocol's remark template. When it is present, the
        /// protocol cell is enabled even if the earlier rules disabled it.
        /// </summary>
        const string QuarterString      = "QQ";

        private readonly IActionEntryDispacher _actionEntryDispacher;
        private readonly IMorpheusNavigationService _navigationService;

        public ItemEntryCellBuilder(IMorpheusNavigationService navigationService, IHerdService herdService, IBatchEntryService batchEntryService)
        {
            // The builder creates the dispatcher itself, so the cast in the ActionEntryDispacher
            // property always succeeds.
            _actionEntryDispacher = new ActionEntryDispacher(navigationService, herdService, batchEntryService);
            _navigationService = navigationService;
        }

        public ActionEntryDispacher ActionEntryDispacher => (ActionEntryDispacher)_actionEntryDispacher;

        public IList<GenericEventCellItem> GetCellItemEntry(EventItemChangeViewModel eventChangeItem)
        {
            var allCells = new List<GenericEventCellItem>();

            // The identity cell is always first and always disabled, and its title is the animal's
            // display identity number.
            GenericEventCellItem eventCell = new GenericEventCellItem(
                id:                     0,
                eventCode:              (StandardEventCode)eventChangeItem.EventCode,
                entryType:              ItemEntryType.Local,
                itemNumber:             StandardItemNumber.SetCompleted,
                itemDescription:        string.Empty,
                label:                  string.Empty,
                valueType:              ItemValueType.SetCompletedCell,
                actionEntry:            _actionEntryDispacher.GetActionByItemType(StandardItemNumber.SetCompleted, string.Empty, ItemEntryType.Local, ItemValueType.SetCompletedCell, eventChangeItem, 0),
                isRequired:             true,
                isEnabled:              false)
            {
                Title = eventChangeItem.DisplayIdentityNumber
            };

            allCells.Add(eventCell);

            var hasProtocols = false;
            // The protocol cell is added only when there is at least one protocol, and that shifts
            // the ids of all later cells by one.
            if(eventChangeItem?.Protocols?.Count > 0)
            {
                // reqProtocol is true when any protocol is non-optional. hasProtocols is true when
                // any protocol fits the cow's lactation. For example, lactation 3 with [adult
                // optional, heifer required] gives reqProtocol true and hasProtocols true. A
                // requirement is dropped when no protocol fits the lactation.
                var reqProtocol = eventChangeItem?.Protocols.Any(x => !x.IsOptional) ?? false;
                hasProtocols = eventChangeItem?.Protocols.Where(x => (eventChangeItem.CowCurrentLactation == HeiferLactation && x.IsHeiferProtocol) || (eventChangeItem.CowCurrentLactation >= AdultLactation && x.IsAdultProtocol)).ToList().Count > 0;
                if (!hasProtocols)
                    reqProtocol = false;
                // The protocol cell is disabled when all of the following hold: the number of
                // fitting protocols equals DefaultMinimalProtocolNumber; the first protocol is
                // required and fits the lactation; none of its details has quarters; and its
                // destination pen is not PenH.
                if(eventChangeItem?.Protocols != null &&
                   eventChangeItem?.Protocols
                                   .Where(x => (eventChangeItem.CowCurrentLactation == HeiferLactation && x.IsHeiferProtocol) || (eventChangeItem.CowCurrentLactation >= AdultLactation && x.IsAdultProtocol))
                                   .ToList()
                                   .Count == BatchEntryHelper.DefaultMinimalProtocolNumber &&
                                   !eventChangeItem?.Protocols[0]?.IsOptional == true &&
                   !(eventChangeItem?.Protocols[0]?.Details != null &&
                     !(eventChangeItem?.Protocols[0]?.Details?.Count == 0) &&
                     eventChangeItem?.Protocols[0]?.Details.Any(x => x.Quarters.Count > 0) == true) &&
                   ((eventChangeItem.CowCurrentLactation == HeiferLactation && eventChangeItem?.Protocols[0]?.IsHeiferProtocol == true) ||
                    (eventChangeItem.CowCurrentLactation >= AdultLactation && eventChangeItem?.Protocols[0]?.IsAdultProtocol == true)) &&
                   eventChangeItem?.Protocols[0]?.DestinationPen?.ToString() != ProtocolSelectionViewModel.PenH)
                    hasProtocols = false;
                // The quarter-marker override runs last, so it wins over the disabling rule above.
                if(eventChangeItem?.Protocols != null && !hasProtocols && eventChangeItem.Protocols.First().RemarkTemplate?.Contains(QuarterString) == true)
                    hasProtocols = true;

                // The protocol cell's action is requested with StandardItemNumber.None and index
                // Id (0), not with its own id of 1.
                eventCell = new GenericEventCellItem(
                       id:                     1,
                       eventCode:              (StandardEventCode)eventChangeItem.EventCode,
                       entryType:              ItemEntryType.Local,
                       itemNumber:             StandardItemNumber.EventWithProtocol,
                       itemDescription:        string.Empty,
                       label:                  LocalizedResources.Event_With_Protocols_Title_Cell,
                       valueType:              ItemValueType.SetCompletedCell,
                       actionEntry:            _actionEntryDispacher.GetActionByItemType(StandardItemNumber.None, string.Empty, ItemEntryType.Local, ItemValueType.SetCompletedCell, eventChangeItem, Id, true),
                       isRequired:             reqProtocol,
                       isEnabled:              hasProtocols)
                {
                    IsEnabled = hasProtocols
                };

                allCells.Add(eventCell);
            }

            // Ids continue from the fixed cells. For example, three definitions with protocols get
            // ids 2, 3 and 4, and without protocols they get 1, 2 and 3.
            var i = eventChangeItem?.Protocols?.Count > 0
                        ? 2
                        : 1;

            // Every definition cell starts disabled. Enabling happens later, in
            // GetPrePopulatedCellItemEntry, from each item's IsEnabled.
            foreach (var item in eventChangeItem.ItemsDefinitions)
            {
                eventCell = new GenericEventCellItem(
                    id:                 i,
                    eventCode:          (StandardEventCode)eventChangeItem.EventCode,
                    entryType:          item.EntryType,
                    itemNumber:         (StandardItemNumber)item.ItemNumber,
                    itemDescription:    item.ItemName,
                    label:              item.Label,
                    valueType:          item.ValueType,
                    actionEntry:        _actionEntryDispacher.GetActionByItemType((StandardItemNumber)item.ItemNumber, item.ItemName, item.EntryType, item.ValueType, eventChangeItem, i),
                    isRequired:         item.Constraints.IsRequired,
                    isEnabled:          false)
                {
                };

                if (item.ItemNumber == (int)StandardItemNumber.EDAY)
                {
                    // All events uses "Event Date" field (ItemNumber = 18) pre-populated with today's date
                    eventCell.Title = Instant.FromDateTimeOffset(DateTimeOffset.Now).InZone(_navigationService.CurrentDairy.TimeZone).ToDateTimeOffset().ToString(UserViewModel.ShortDateFormat);
                    eventCell.IsToday = true;
                }

                allCells.Add(eventCell);
                i++;
            }

            return allCells;
        }

        /// <summary>
        /// The method changes the cells in place and returns that same list. Cells[1] is touched
        /// only when protocols exist, which matches the layout GetCellItemEntry builds.
        /// </summary>
        public IList<GenericEventCellItem> GetPrePopulatedCellItemEntry(EventItemChangeViewModel eventChangeItem)
        {
            eventChangeItem.Cells[0].Title = eventChangeItem.DisplayIdentityNumber;

            if (eventChangeItem?.Protocols?.Count > 0)
                eventChangeItem.Cells[1].Title = eventChangeItem?.CurrentProtocol?.ProtocolName
                                                                                             ??  eventChangeItem.Cells[1].GetDefaultTitle(true);

            for (int i = 0; i < eventChangeItem.Items.Count; i++)
            {
                ItemChangeData item = eventChangeItem.Items[i];

                // Items are matched to cells by item number across all cells, so every cell that
                // shares an item number receives the same data.
                for (int j = 0; j < eventChangeItem.Cells.Count; j++)
                {
                    var cell = eventChangeItem.Cells[j];
                    if (eventChangeItem.Items[i].ItemNumber == (int)cell.ItemNumber)
                    {
                        cell.IsEnabled = item.IsEnabled;
                        var def = eventChangeItem.ItemsDefinitions.FirstOrDefault(d => d.ItemNumber == item.ItemNumber);

                        if (def != null && def.Choices.Count > 0)
                        {
                            // Values are compared by their string forms, so a stored int 2 matches
                            // a choice whose Value is "2". This branch sets only the title, never
                            // cell.Value.
                            var choice = def.Choices.FirstOrDefault(k => k.Value.ToString() == item.Value?.ToString());
                            if (choice != null)
                                cell.Title = choice.Label;
                        }
                        else
                        {
                            if (item.ValueType == ItemValueType.Date)
                            {
                                // An unparsable or null date falls back to the default title, but
                                // the raw value is still stored on the cell.
                                if (DateTime.TryParse(item?.Value?.ToString(), out DateTime date))
                                    cell.Title = date.ToString(UserViewModel.ShortDateFormat);
                                else
                                    cell.Title = cell.GetDefaultTitle(true);
                                cell.Value = item.Value;
                            }
                            else if (item.ValueType == ItemValueType.CalfNumber)
                            {
                                try
                                {
                                    // A null calf value shows the unknown label, and continue
                                    // moves on to the next cell without setting cell.Value.
                                    if (eventChangeItem.Items[i].Value == null)
                                    {
                                        cell.Title = LocalizedResources.Calf_Entry_Unknown;
                                        continue;
                                    }

                                    var c = (CalfChangeData)item.Value;

                                    // The checks run in order. Sold, dead and male together show
                                    // unknown, then sold alone wins over dead, and a calf that is
                                    // neither sold nor dead shows its cow number.
                                    if (c.IsSold && c.IsDead && c.IsMale)
                                        cell.Title = LocalizedResources.Calf_Entry_Unknown;
                                    else if (c.IsSold)
                                        cell.Title = LocalizedResources.Calf_Entry_Status_AliveAndSold;
                                    else if (c.IsDead)
                                        cell.Title = LocalizedResources.Calf_Entry_Status_Dead;
                                    else
                                        cell.Title = c.CowNumber.ToString();
                                    cell.Value = item.Value;
                                }
                                catch (Exception ex)
                                {
                                    // A failure here, such as a value that is not CalfChangeData,
                                    // is logged, and the cell keeps whatever title it had before.
                                    _navigationService?.FirebaseTracker.LogException(ex, _navigationService?.GetExceptionInfo());
                                }
                            }
                            else
                            {
                                // Milk Weight
                                if (item.ItemNumber == (int)StandardItemNumber.MilkWeight)
                                    cell.Title = item.DisplayValue?.ToString() ?? cell.GetDefaultTitle(true);
                                else
                                    cell.Title = item.Value?.ToString() ?? cell.GetDefaultTitle(true);
                                cell.Value = item.Value;
                            }
                        }
                    }
                }
            }

            return eventChangeItem.Cells;
        }

    }

}
