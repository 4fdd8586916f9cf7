/*
 * Names an entity by its id and type, with a display name.
 */
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class SourceEntityDto {
        public ulong Id { get; set; }
        public EntityType EntityType { get; set; }
        public string Name { get; set; }
    }
}
