/*
 * Links one user id to one company role id.
 */
namespace Dranovex.Api.Shared.Models.Ops {
    public class UserCompanyRoleDto {
        public ulong UserId { get; set; }
        public ulong CompanyRoleId { get; set; }
    }
}
