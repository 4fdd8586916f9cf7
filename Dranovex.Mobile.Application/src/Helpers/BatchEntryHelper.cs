/*
 * Applies a protocol to the event being entered when exactly one protocol fits the animal's
 * lactation group. CheckProtocol filters and checks the list, copies the pen and remark cell
 * positions from the event's index dictionary into the event, and then calls
 * AddProtocolItemDataChange. That method records the protocol, remark and pen changes through the
 * batch entry service and mirrors them into the current event's item list and cells. All shared
 * state lives on the navigation service's current event. CheckProtocol sets PenIndex and
 * RemarkIndex before AddProtocolItemDataChange addresses cells with them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.BatchEntries.Protocols;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using WorklistType = Dranovex.Mobile.Data.Entities.WorklistType;

namespace Dranovex.Mobile.Application.Helpers
{
    public class BatchEntryHelper
    {
        /// <summary>
        /// A remark template containing this text stops CheckProtocol from applying the protocol
        /// automatically.
        /// </summary>
        private const string QuarterString = "QQ";
        /// <summary>
        /// Lactation 0 selects heifer protocols, while any lactation of 1 or more selects adult
        /// protocols, so a cow in lactation 3 matches IsAdultProtocol.
        /// </summary>
        public static readonly int HeiferLactation = 0;
        public static readonly int AdultLactation = 1;
        public static readonly int DefaultCowNumber = 0;
        /// <summary>
        /// Index into the event's Cells whose title receives the applied protocol's name.
        /// </summary>
        public static readonly int ProtocolCellId = 1;
        /// <summary>
        /// CheckProtocol applies a protocol only when exactly this many remain after lactation
        /// filtering, so with two matches nothing is applied.
        /// </summary>
        public static readonly int DefaultMinimalProtocolNumber = 1;
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IBatchEntryService _batchEntryService;

        public BatchEntryHelper(IMorpheusNavigationService navigationService, IBatchEntryService batchEntryService)
        {
            _navigationService = navigationService;
            _batchEntryService = batchEntryService;
        }

        /// <summary>
        /// Entry point: reads the current event's lactation, reduces the list to matching protocols
        /// and applies the single remaining one. A null list, or a missing current event, makes
        /// every lactation test false and leaves the event unchanged.
        /// </summary>
        public void CheckProtocol(IList<ProtocolDefinition> protocols)
        {
            // Only the protocols of the animal's lactation group are checked and applied below.
            protocols = protocols?.Where(x => _navigationService.CurrentEvent?.CowCurrentLactation == HeiferLactation && x.IsHeiferProtocol ||
                                              _navigationService.CurrentEvent?.CowCurrentLactation >= AdultLactation && x.IsAdultProtocol).ToList();
            // The protocol is applied only if exactly one protocol matches, it is not optional and
            // its destination pen text differs from PenH; failing any of these is a silent no-op.
            if (protocols != null
                && protocols.Where(x => _navigationService.CurrentEvent?.CowCurrentLactation == HeiferLactation && x.IsHeiferProtocol ||
                                        _navigationService.CurrentEvent?.CowCurrentLactation >= AdultLactation && x.IsAdultProtocol)
                    .ToList().Count == DefaultMinimalProtocolNumber &&
                !protocols[0].IsOptional &&
                (!((protocols[0]?.Details?.Count == 0) ||
                   protocols[0].Details?.Any(x => x.Quarters.Count > 0) == true) ||
                 _navigationService.CurrentEvent?.CowCurrentLactation == HeiferLactation && protocols[0].IsHeiferProtocol ||
                 _navigationService.CurrentEvent?.CowCurrentLactation >= AdultLactation && protocols[0]?.IsAdultProtocol == true) &&
                protocols[0].DestinationPen.ToString() != ProtocolSelectionViewModel.PenH)
            {
                // If the dispatcher has no PEN or REM entry, the previous PenIndex or RemarkIndex
                // stays on the event and is still used later to address cells.
                if (_navigationService.CurrentEvent.CellBuilder.ActionEntryDispacher.IndexDictionary.ContainsKey(StandardItemNumber.PEN))
                    _navigationService.CurrentEvent.PenIndex =
                        _navigationService.CurrentEvent.CellBuilder.ActionEntryDispacher.IndexDictionary[StandardItemNumber.PEN];
                if (_navigationService.CurrentEvent.CellBuilder.ActionEntryDispacher.IndexDictionary.ContainsKey(StandardItemNumber.REM))
                    _navigationService.CurrentEvent.RemarkIndex =
                        _navigationService.CurrentEvent.CellBuilder.ActionEntryDispacher.IndexDictionary[StandardItemNumber.REM];
                // A null template counts as not containing the quarter text, so the protocol is
                // still applied.
                if (protocols.First().RemarkTemplate?.Contains(QuarterString) != true)
                    AddProtocolItemDataChange(protocols?.First());
            }
        }

        /// <summary>
        /// Records the protocol and its remark and pen item changes for the current cow, event,
        /// dairy and user, then updates the matching entry cells. The protocol cell title and
        /// CurrentProtocol are set only when the protocol change is accepted.
        /// </summary>
        private void AddProtocolItemDataChange(ProtocolDefinition protocolAction)
        {
            // Prompt becomes IsRemarkEditable, which later decides whether the remark cell stays
            // editable.
            var protocol = new ProtocolChangeData
            {
                ProtocolNumber = protocolAction.ProtocolNumber,
                ProtocolName = protocolAction.Name,
                PenNumber = protocolAction.DestinationPen,
                IsRemarkEditable = protocolAction.Prompt
            };

            // The service call always runs because it is the first operand. For herd, stored or
            // local event lists, or when adding from the cow card, the changes still go onto the
            // event even if the call returns false.
            if (_batchEntryService.AddEventProtocol(_navigationService.CurrentEvent.DairyCowId, _navigationService.CurrentEvent.EventCode,
                _navigationService.CurrentDairySummary.Id, _navigationService.CurrentUser.User.Id, protocol)
                || _navigationService?.CurrentList?.ListType == WorklistType.HerdEvents
                || _navigationService?.CurrentList?.ListType == WorklistType.StoredEvents
                || _navigationService?.CurrentList?.ListType == WorklistType.LocalEvents || _navigationService.AddEventFromCowcard)
            {
                //set data change on remark
                if (protocolAction.RemarkTemplate != null
                    && !string.IsNullOrWhiteSpace(protocolAction.RemarkTemplate))
                {
                    // Without a REM item definition on the event, the remark is left untouched.
                    var remarkItem =
                        _navigationService.CurrentEvent.ItemsDefinitions.FirstOrDefault(x => x.ItemNumber == (ushort)StandardItemNumber.REM);
                    if (remarkItem != null)
                    {
                        var remarkChange = new ItemChangeData
                        {
                            ItemNumber = (ushort)StandardItemNumber.REM,
                            EntryType = remarkItem.EntryType,
                            ValueType = remarkItem.ValueType,
                            Value = protocolAction.RemarkTemplate
                        };

                        if (_batchEntryService.AddEventItemChange(_navigationService.CurrentEvent.DairyCowId, _navigationService.CurrentEvent.EventCode,
                            _navigationService.CurrentDairySummary.Id, _navigationService.CurrentUser.User.Id, remarkChange)
                            || _navigationService?.CurrentList?.ListType == WorklistType.HerdEvents
                            || _navigationService?.CurrentList?.ListType == WorklistType.StoredEvents
                            || _navigationService?.CurrentList?.ListType == WorklistType.LocalEvents || _navigationService.AddEventFromCowcard)
                        {
                            // Any earlier remark item is removed first so the new remark takes its
                            // place in Items.
                            var remarkRemoveChange =
                                _navigationService.CurrentEvent.Items.FirstOrDefault(x => x.ItemNumber == remarkChange.ItemNumber);
                            if (remarkRemoveChange != null) _navigationService.CurrentEvent.Items.Remove(remarkRemoveChange);
                            // A failure updating the cell, such as a RemarkIndex outside Cells, is
                            // reported and skipped, and the remark item is still added.
                            try
                            {
                                _navigationService.CurrentEvent.Cells[_navigationService.CurrentEvent.RemarkIndex].Title =
                                    protocolAction.RemarkTemplate;
                                _navigationService.CurrentEvent.Cells[_navigationService.CurrentEvent.RemarkIndex].IsEnabled =
                                    protocol.IsRemarkEditable;
                            }
                            catch (Exception ex)
                            {
                                DiagnosticsHelper.Instance?.ProcessException(ex);
                            }

                            _navigationService.CurrentEvent.Items.Add(remarkChange);
                        }
                    }
                }
                else
                {
                    // With an empty or whitespace template, no remark change is recorded and the
                    // remark cell is simply re-enabled; this line is not inside a try block.
                    _navigationService.CurrentEvent.Cells[_navigationService.CurrentEvent.RemarkIndex].IsEnabled = true;
                }

                //set data change on pen
                var penItem = _navigationService.CurrentEvent.ItemsDefinitions.FirstOrDefault(x => x.ItemNumber == (ushort)StandardItemNumber.PEN);
                // A pen change is made only when a PEN definition exists and the destination pen
                // is set, non-empty, not the localized no-change value and not PenZero.
                if (penItem != null
                    && protocolAction.DestinationPen != null && !string.IsNullOrEmpty(protocolAction.DestinationPen.ToString())
                    && protocolAction.DestinationPen.ToString() != LocalizedResources.Event_With_Protocols_Item_Pen_Value_No_Change
                    && protocolAction.DestinationPen != ProtocolSelectionViewModel.PenZero)
                {
                    // The pen is locked with IsEnabled false, so it cannot be edited after a
                    // protocol assigns it.
                    var penChange = new ItemChangeData
                    {
                        ItemNumber = (ushort)StandardItemNumber.PEN,
                        EntryType = penItem.EntryType,
                        ValueType = penItem.ValueType,
                        Value = protocolAction.DestinationPen,
                        IsEnabled = false
                    };

                    if (_batchEntryService.AddEventItemChange(_navigationService.CurrentEvent.DairyCowId, _navigationService.CurrentEvent.EventCode,
                        _navigationService.CurrentDairySummary.Id, _navigationService.CurrentUser.User.Id, penChange)
                        || _navigationService?.CurrentList?.ListType == WorklistType.HerdEvents
                        || _navigationService?.CurrentList?.ListType == WorklistType.StoredEvents
                        || _navigationService?.CurrentList?.ListType == WorklistType.LocalEvents || _navigationService.AddEventFromCowcard)
                    {
                        // As with the remark, an earlier pen item is removed so the protocol's pen
                        // replaces it.
                        var penRemoveChange = _navigationService.CurrentEvent.Items.FirstOrDefault(x => x.ItemNumber == penChange.ItemNumber);
                        if (penRemoveChange != null) _navigationService.CurrentEvent.Items.Remove(penRemoveChange);
                        try
                        {
                            _navigationService.CurrentEvent.Cells[_navigationService.CurrentEvent.PenIndex].Title =
                                protocolAction.DestinationPen.ToString();
                            // The pen cell shows the destination pen and is disabled, matching the
                            // locked item change.
                            _navigationService.CurrentEvent.Cells[_navigationService.CurrentEvent.PenIndex].IsEnabled = false;
                        }
                        catch (Exception ex)
                        {
                            DiagnosticsHelper.Instance?.ProcessException(ex);
                        }

                        _navigationService.CurrentEvent.Items.Add(penChange);
                    }
                }

                // This uses the fixed ProtocolCellId index rather than an index taken from the
                // dispatcher.
                _navigationService.CurrentEvent.Cells[ProtocolCellId].Title = protocolAction.Name;
                _navigationService.CurrentEvent.CurrentProtocol = protocol;
            }
        }
    }
}
