/*
 * Basic user identity: id, names, display name, avatar URL, email and language. Other DTOs extend
 * it or nest it, as FeatureMinimalUserIdentityDto does for ReportsTo.
 */
namespace Dranovex.Api.Shared.Models.Ops
{
    public class MinimalUserIdentityDto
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
