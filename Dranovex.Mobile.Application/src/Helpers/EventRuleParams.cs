/*
 * Supplies the values that event validation rules read about the current event and herd. It
 * combines overhead settings from the herd service, cow lookups through the herd service, item
 * values from local storage and the event date. Callers set flags such as IsMilkingPen and
 * NewCowNumber.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain;
using Dranovex.Mobile.Domain.EventRules;
using Dranovex.Mobile.Domain.LocalStorage;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.Helpers
{
    public class EventRuleParams : IEventRuleParams
    {
        /// <summary>
        /// Minimum breeding age in days, used when no overhead items are loaded.
        /// </summary>
        private const int _defaultMinAge = 365;
        /// <summary>
        /// An item value equal to this placeholder counts as empty in IsMTagInUse.
        /// </summary>
        private const string _tick = "-";
        private readonly IHerdService _herdService;
        private readonly IMorpheusNavigationService _navigationService;
        private readonly ILocalStorage _localStorage;

        private DateTimeOffset? _eventDate;

        public EventRuleParams(IHerdService herdService, ILocalStorage localStorage, IMorpheusNavigationService navigationService)
        {
            _herdService = herdService;
            _navigationService = navigationService;
            NewCowNumbers = new List<int>();
            // OverheadItems is read once here; after that it changes only through its setter.
            OverheadItems = _herdService.OverheadItems;
            _localStorage = localStorage;
        }

        public int MinimumAgeInDaysBeforeBred
        {
            get
            {
                if (OverheadItems == null)
                    return _defaultMinAge;

                // Converts months to days at 30.5 days per month. Example: 15 months gives 15 × 61
                // / 2.0 = 457.5, which rounds away from zero to 458.
                var days = OverheadItems.MinimumAgeInMonthsBeforeBred * 61 / 2.0;
                return (int)Math.Round(days, MidpointRounding.AwayFromZero);
            }
        }

        public bool IsMilkingPen { get; set; }
        public bool IsDryPen { get; set; }
        public int NewCowNumber { get; set; }
        public List<int> NewCowNumbers { get; set; }
        public OverheadItems OverheadItems { get; set; }

        public bool IsCowNumberInUse(int cowNumber)
        {
            var cow = _herdService.FetchCowByNumberAsync(cowNumber);
            return cow == null ? false : true;
        }

        public DateTimeOffset? EventDate
        {
            get
            {
                // Without an explicit value, each read returns the current time afresh, so two
                // reads can differ.
                return _eventDate.HasValue ? _eventDate : GetEventDate();
            }

            set => _eventDate = value;
        }

        public bool VerifyLactationStatus { get; set; }

        public bool IsMTagInUse(ulong dairyCowId)
        {
            // Looks up the item definition for the Takings standard item; if the herd has none,
            // the cow is treated as having no value.
            var itemDefinition = _localStorage.Herd.ItemsDefinition.FirstOrDefault(x => x.StandardItemNumber == (int)Dranovex.Models.Herd.StandardItemNumber.Takings);
            if (itemDefinition == null)
                    return false;

            var item = _localStorage.Herd.GetCowItems(dairyCowId)?.FirstOrDefault(x => x.ItemNumber == itemDefinition?.ItemNumber);
            // True when the cow's item has a display value or raw value that is neither empty nor
            // the placeholder dash; either one suffices.
            return item != null && (!string.IsNullOrEmpty(item?.DisplayValue) && item?.DisplayValue != _tick
                                                                               || (!string.IsNullOrEmpty(item?.Value?.ToString())
                                                                                   && item?.Value?.ToString() != _tick));
        }

        /// <summary>
        /// Returns the current time as a nullable value; any exception is logged with the
        /// navigation service's context and yields null.
        /// </summary>
        private DateTimeOffset? GetEventDate()
        {
            DateTimeOffset? result = null;
            try
            {
                result = (DateTimeOffset?)Convert.ChangeType(DateTimeOffset.Now,
                    Nullable.GetUnderlyingType(typeof(DateTimeOffset?)));
            }
            catch (Exception e)
            {
                _navigationService?.FirebaseTracker.LogException(e, _navigationService?.GetExceptionInfo());
                result = null;
            }

            return result;
        }
    }
}
