/*
 * Stores the PIN, its prompting setting and login times, and decides whether a recent PIN entry
 * still counts.
 */
using System;

namespace Dranovex.Mobile.Data.Entities
{
    public class UserSettings
    {
        public PinSettings PinSetting { get; set; }

        public DateTimeOffset LatestLogin { get; set; }

        public DateTimeOffset LatestPinEntry { get; set; }

        public string Pin { get; set; }

        /// <summary>
        /// A blank PIN or the Always setting returns false at once, so the PIN must be entered
        /// again.
        /// </summary>
        public bool IsPinEntryCurrent()
        {
            if (string.IsNullOrWhiteSpace(Pin))
            {
                return false;
            }

            if (PinSetting == PinSettings.Always)
            {
                return false;
            }

            // Daily allows 24 hours and any other setting 8; with the last entry at 08:00 UTC and
            // the time now 15:00, both return true, but at 17:00 only Daily does.
            return PinSetting == PinSettings.Daily ? LatestPinEntry.AddDays(1) > DateTimeOffset.UtcNow : LatestPinEntry.AddHours(8) > DateTimeOffset.UtcNow;
        }
        
        public bool IsCarePkgAutomatic { get; set; }

        public string LastConnectedScanner { get; set; }
    }
}
