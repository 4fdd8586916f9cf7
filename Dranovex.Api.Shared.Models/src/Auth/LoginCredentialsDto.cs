/*
 * Username and password for a login request; both are required and have no further checks.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Auth {
    public class LoginCredentialsDto {
        [Required]
        public string Username { get; set; }
        
        [Required]
        public string Password { get; set; }
    }
}
