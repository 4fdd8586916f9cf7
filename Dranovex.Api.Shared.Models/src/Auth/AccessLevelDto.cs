/*
 * Pairs an entity identifier with an access level of a caller-chosen type T, so one shape serves
 * every scope in PermissionsDto.
 */
namespace Dranovex.Api.Shared.Models.Auth {
    public class AccessLevelDto<T> {
        public ulong Id { get; set; }
        public T AccessLevel { get; set; }
    }
}
