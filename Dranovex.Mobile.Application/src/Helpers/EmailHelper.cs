using System.Net.Mail;

namespace Dranovex.Mobile.Application.Helpers
{
    /// <summary>
    /// Checks that a text is a single e-mail address.
    /// </summary>
    public static class EmailHelper
    {
        public static bool EmailIsValid(string email)
        {
            return MailAddress.TryCreate(email, out var address) && address.Address == email && address.Host.Contains(".");
        }
    }
}
