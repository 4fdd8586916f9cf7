/*
 * Wraps one ProtocolEventItem for display in a worklist, exposing its fields as read-only
 * properties that read through to the wrapped item on every access, with only the date turned into
 * a string.
 */
using System.Collections.Generic;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Models;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    public class ActiveProtocolItemViewModel : BaseViewModel
    {
        private readonly ProtocolEventItem _protocol;

        /// <summary>
        /// No null check is made, so a null protocol fails only when a property is first read.
        /// </summary>
        public ActiveProtocolItemViewModel(IMorpheusNavigationService nagivationService, ProtocolEventItem protocol)
        {
            _protocol = protocol;
            // NavigationService is not declared here, so this sets the member supplied by
            // BaseViewModel.
            NavigationService = nagivationService;
        }

        /// <summary>
        /// The string is rebuilt on each read from UserViewModel.ShortDateFormat, so a changed
        /// format applies on the next read.
        /// </summary>
        public string Date => _protocol.Date.ToString(UserViewModel.ShortDateFormat, true);
        public string EventName => _protocol.EventName;
        public string TechnicianName => _protocol.TechnicianName;
        public string Remark => _protocol.Remark;
        public string DaysSummary => _protocol.DaysSummary;
        public int CurrentDay => _protocol.CurrentDay;
        public bool IsEnabled => _protocol.IsEnabled;
        public IList<ProtocolDetailsDefinition> Details => _protocol.Details;
        public ProtocolStatus ProtocolStatus => _protocol.ProtocolStatus;
        public IList<HospitalListSounds> SoundsToReproduce => _protocol.SoundsToReproduce;
        public string ProtocolName => _protocol.ProtocolName;
    }
}
