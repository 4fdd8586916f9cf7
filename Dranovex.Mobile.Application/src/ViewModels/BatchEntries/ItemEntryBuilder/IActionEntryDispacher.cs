/*
 * Returns an Action chosen from an item's standard number, name, entry and value types, given the
 * event change item, an index and a protocol flag that defaults to false.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries.ItemEntryBuilder
{
    public interface IActionEntryDispacher
    {
        Action GetActionByItemType(StandardItemNumber itemNumber, string itemName, ItemEntryType entryType, ItemValueType valueType,EventItemChangeViewModel eventChangeItem, int index, bool isProtocol=false);
    }
}
