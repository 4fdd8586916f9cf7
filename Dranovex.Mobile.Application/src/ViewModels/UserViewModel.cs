/*
 * Wraps a stored User for display, exposing its name, email, avatar and details. Construction also
 * sets app-wide static date formats, time style and measurement units from that user's details, so
 * the most recently constructed instance decides them for all code.
 */
using System;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class UserViewModel : MvxViewModel
    {
        public UserViewModel(User user)
        {
            User = user;
            // UseDayBeforeMonth picks the day-first variant of both the full date format and the
            // day-and-month format.
            ShortDateFormat = user.Details.UseDayBeforeMonth
                ? AppResources.ShortDateFormat_DayBeforeMonth
                : AppResources.ShortDateFormat;
            DayAndMonthFormat = user.Details.UseDayBeforeMonth
                ? AppResources.ShortDateWithoutYearFormat_DayBeforeMonth
                : AppResources.ShortDateWithoutYearFormat;
            UseMilitaryTime = user.Details.UseMilitaryTime;
            MeasurementSystem = user.Details.Units;
        }

        public static string ShortDateFormat { get; private set; }
        public static string DayAndMonthFormat { get; private set; }
        public static bool UseMilitaryTime { get; private set; }
        public static MeasurementSystemType MeasurementSystem { get; set; }
        public User User { get; set; }

        public string FullName => User.DisplayName;

        public string FirstName => User.FirstName;

        public string Email => User.Email;

        public Byte[] Avatar => User.Avatar;

        public DetailedUser Details => User.Details;

        public CowIdentityFilter CurrentIdentityFilter { get; set; }
    }
}
