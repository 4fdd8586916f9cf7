/*
 * Minimal response carrying a single token string; LoginTokenDto extends it.
 */
namespace Dranovex.Api.Shared.Models.Auth {
    public class TokenDto {
        public string Token { get; set; }
    }
}
