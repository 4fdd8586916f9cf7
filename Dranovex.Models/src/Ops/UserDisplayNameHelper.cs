using System;

namespace Dranovex.Models.Ops
{
    /// <summary>
    /// Static helper that builds a user's display name from optional name parts.
    /// </summary>
    public class UserDisplayNameHelper
    {
        /// <summary>
        /// If user's last or first name is filled
        ///  returns $"{first name} {last name}".Trim()
        /// 
        /// if neither last nor first name is filled
        ///  returns user's email trimmed if it's filled
        /// 
        /// returns empty string for any other case
        /// </summary>
        public static string GetDisplayName( string lastName = null, string firstName = null, string email = null )
        {
            // A name made only of whitespace counts as missing.
            if ( string.IsNullOrWhiteSpace(lastName) && string.IsNullOrWhiteSpace(firstName) )
            {
                if ( string.IsNullOrWhiteSpace(email) == false )
                {
                    return email.Trim();
                }
            }
            else
            {
                // When only one name part is present, Trim drops the extra space; a null part adds
                // nothing to the result.
                return (firstName + " " + lastName).Trim();
            }

            // This is reached when both names and the email are missing or blank.
            return string.Empty;
        }
    }
}
