using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Data.Entities
{
    /// <summary>
    /// The user's profile as the server keeps it, with the formats the app shows dates in.
    /// </summary>
    public class DetailedUser
    {
        public ulong Id { get; set; }

        public long UserProfileId { get; set; }

        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Nickname { get; set; }

        public string AboutMe { get; set; }

        public string AvatarUrl { get; set; }

        public string DateFormat { get; set; }

        public string TimeFormat { get; set; }

        public string DecimalFormat { get; set; }

        public string Language { get; set; }

        public bool IsDiscoverable { get; set; }

        public MeasurementSystemType Units { get; set; }

        public UserType UserType { get; set; }

        /// <summary>
        /// True when the date format puts the day before the month, as in dd/MM/yyyy.
        /// </summary>
        public bool UseDayBeforeMonth => !string.IsNullOrEmpty(DateFormat) && DateFormat.IndexOf('d') >= 0
                                         && DateFormat.IndexOf('d') < DateFormat.IndexOf('M');

        /// <summary>
        /// True when the time format counts 24 hours, as in HH:mm.
        /// </summary>
        public bool UseMilitaryTime => !string.IsNullOrEmpty(TimeFormat) && TimeFormat.Contains("H");
    }

    /// <summary>
    /// A user's access levels on one dairy.
    /// </summary>
    public class DairyRole
    {
        public ulong DairyId { get; set; }

        public System.Collections.Generic.List<DairyAccessLevels> AccessLevels { get; set; }
    }
}
