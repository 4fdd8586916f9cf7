/*
 * Whether a user can be invited, with that user's minimal identity.
 */
namespace Dranovex.Api.Shared.Models.Ops
{
    public class FeatureEmailStatusDto
    {
        public bool CanBeInvited { get; set; }
        public MinimalUserIdentityDto User { get; set; }
    }
}
