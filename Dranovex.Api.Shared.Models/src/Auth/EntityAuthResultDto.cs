/*
 * Wraps one EntityAuthResult; the parameterless constructor leaves AuthResult at Undefined, the
 * enum's default value.
 */
namespace Dranovex.Api.Shared.Models.Auth {
    public class EntityAuthResultDto {
        public EntityAuthResultDto() { }

        public EntityAuthResultDto(EntityAuthResult authResult) {
            AuthResult = authResult;
        }

        public EntityAuthResult AuthResult { get; set; }
    }
}
