/*
 * Holds a user's basic identity: numeric id, name parts, nickname, display name, avatar link,
 * email and language.
 */
namespace Dranovex.Mobile.Data.Entities
{
    public class MinimalUserIdentity
    {
        public ulong Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Nickname { get; set; }

        public string DisplayName { get; set; }

        public string AvatarUrl { get; set; }

        public string Email { get; set; }

        public string Language { get; set; }
    }
}
