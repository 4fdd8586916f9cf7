/*
 * Outcome of an entity authorization; Undefined is listed first, so it is the value 0 that an
 * unset field holds.
 */
namespace Dranovex.Api.Shared.Models.Auth {
    public enum EntityAuthResult {
        Undefined,
        Authorized,
        Unauthorized,
        Failed
    }
}
