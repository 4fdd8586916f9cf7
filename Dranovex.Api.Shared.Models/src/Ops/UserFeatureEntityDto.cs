/*
 * Links a user to an entity given by its type and id.
 */
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class UserFeatureEntityDto {
        public ulong UserId { get; set; }
        public EntityType EntityType { get; set; }
        public ulong EntityId { get; set; }
    }
}
