/*
 * Adds an attempt count and sign-in result text to the single token inherited from TokenDto.
 */
namespace Dranovex.Api.Shared.Models.Auth {
    public class LoginTokenDto : TokenDto {
        public int Attempts { get; set; }
        public string SignInResults { get; set; }
    }
}
