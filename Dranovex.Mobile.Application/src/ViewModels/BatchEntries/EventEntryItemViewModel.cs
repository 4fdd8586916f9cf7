/*
 * View model for one event-entry row, holding the event's identity, statement text, item and
 * protocol definitions, and its display colors. The color getters compare the two stored colors so
 * that text stays readable when both are the same.
 */
using System.Collections.Generic;
using Dranovex.Mobile.Application.Themes.Interface;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;
using MvvmCross;
using MvvmCross.UI;
using MvvmCross.ViewModels;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class EventEntryItemViewModel : MvxViewModel, ISimpleRowViewModel<EventEntryItemViewModel>
    {
        /// <summary>
        /// Resolved from the MvvmCross IoC container when the instance is created, so an ITheme
        /// must be registered before any row is built.
        /// </summary>
        private readonly Dranovex.Mobile.Application.Themes.Interface.ITheme _theme = Mvx.IoCProvider.Resolve<Dranovex.Mobile.Application.Themes.Interface.ITheme>();

        MvxColor _foregroundColor;
        MvxColor _backgroundColor;

        public StandardEventCode EventCode { get; set; }
        public string EventCommand { get; set; }
        public string EventName { get; set; }
        public string EventDisplayName { get; set; }
        public string EventNumber { get; set; }
        public StandardEventCode? StandardEventCode { get; set; }
        public string Statement { get; set; }
        public string ExpandedStatement { get; set; }

        public MvxColor ForegroundColor
        {
            // If both stored colors are equal, this returns theme black and BackgroundColor
            // returns theme white, giving black on white.
            get { return _foregroundColor == _backgroundColor ? _theme.Black : _foregroundColor; }
            set { _foregroundColor = value; }
        }

        public MvxColor BackgroundColor
        {
            get { return _backgroundColor == _foregroundColor ? _theme.White : _backgroundColor; }
            set { _backgroundColor = value; }
        }

        public IList<ItemEntryDefinition> Items { get; set; }
        public IList<ProtocolDefinition> Protocols { get; set; }
        public bool IsOther { get; internal set; }
        public EventEntryDefinition Definition { get; internal set; }

        /// <summary>
        /// Ignores the index and returns this row itself as its display value.
        /// </summary>
        EventEntryItemViewModel ISimpleRowViewModel<EventEntryItemViewModel>.GetDisplayValueForIndex(int index)
        {
            return this;
        }
    }
}
