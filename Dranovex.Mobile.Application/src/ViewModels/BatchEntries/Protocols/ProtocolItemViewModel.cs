/*
 * Holds one protocol's display data for the protocol screens and normalizes some values as they
 * are set or read. The GoToPen getter maps the raw pen value to localized select or no-change
 * text, while PenNumber exposes the raw value. The Milk and Meat setters turn a "+0" day value
 * into "0" and raise the matching alert flag. Details carries the items that
 * ProtocolDetailViewModel binds for quarter selection.
 */
using System.Collections.Generic;
using MvvmCross.ViewModels;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries.Protocols
{
    public class ProtocolItemViewModel : MvxViewModel
    {
        private readonly string _zeroDays = "+0";
        private readonly string _zero = "0";
        private readonly string _penH = "1023";
        private string _goToPen;
        private string _milk;
        private string _meat;

        public string ProtocolTitle { get; set; }
        public string ProtocolName { get; set; }
        public int ProtocolNumber { get; set; }
        public string Day1 { get; set; }
        public string Remark { get; set; }

        public string PenNumber => _goToPen;

        /// <summary>
        /// A raw value equal to _penH shows the localized select text and "0" shows the no-change
        /// text. Any other value, including null, is returned unchanged.
        /// </summary>
        public string GoToPen
        {
            get => _goToPen == _penH ? LocalizedResources.Event_With_Protocols_Item_Pen_Value_Select : _goToPen != _zero ? _goToPen : LocalizedResources.Event_With_Protocols_Item_Pen_Value_No_Change;

            set => _goToPen = value;
        }
        /// <summary>
        /// A value equal to the days text built from "+0" is stored as the days text built from
        /// "0", with ShowMilkAlertIcon set. Any other value is stored unchanged and clears the
        /// flag. No property-change notification is raised.
        /// </summary>
        public string Milk
        {
            get => _milk;
            set
            {
                if (value != string.Format(LocalizedResources.Event_With_Protocols_Days, _zeroDays))
                {
                    ShowMilkAlertIcon = false;
                    _milk = value;
                }
                else
                {
                    ShowMilkAlertIcon = true;
                    _milk = string.Format(LocalizedResources.Event_With_Protocols_Days,_zero);
                }
            }
        }
        /// <summary>
        /// Follows the same rule as Milk, but drives ShowMeatAlertIcon.
        /// </summary>
        public string Meat
        {
            get => _meat;
            set
            {
                if (value != string.Format(LocalizedResources.Event_With_Protocols_Days, _zeroDays))
                {
                    ShowMeatAlertIcon = false;
                    _meat = value;
                }
                else
                {
                    ShowMeatAlertIcon = true;
                    _meat = string.Format(LocalizedResources.Event_With_Protocols_Days, _zero);
                }
            }
        }
        public bool ShowMeatAlertIcon { get; set; }
        public bool ShowMilkAlertIcon { get; set; }
        public bool IsRemarkEditable { get; set; }
        public bool NeedSelectPen { get; set; }
        public bool HasDetails { get; set; }
        public IList<ProtocolDetailItemViewModel> Details { get; set; }
        public AnimalTaskType? ActionType { get; internal set; }
    }
}
