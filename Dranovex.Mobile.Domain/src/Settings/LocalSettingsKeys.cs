/*
 * Constant key names for the token and users settings entries.
 */
namespace Dranovex.Mobile.Domain.Settings
{
    public class LocalSettingsKeys
    {
        public const string Token = "TokenKey";
        public const string Users = "UsersKey";
    }
}
