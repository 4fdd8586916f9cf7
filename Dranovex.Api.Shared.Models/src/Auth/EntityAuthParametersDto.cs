/*
 * Input for authorizing an entity: an authorization code, an instance alias and a base entity (id
 * plus EntityType) are required, while the instance id, a dependant entity and a State string are
 * optional.
 */
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Auth {
    public class EntityAuthParametersDto {
        [Required]
        public string AuthorizationCode { get; set; }

        [Required]
        public string InstanceAlias { get; set; }

        public string InstanceId { get; set; }

        [Required]
        public ulong BaseEntityId { get; set; }

        [Required]
        public EntityType BaseEntityType { get; set; }

        public ulong DependantEntityId { get; set; }

        public EntityType DependantEntityType { get; set; }

        public string State { get; set; }
    }
}
