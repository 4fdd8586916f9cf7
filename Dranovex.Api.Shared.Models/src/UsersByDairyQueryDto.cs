/*
 * Adds dairy-role options and excluded user ids, which the inherited query string leaves out.
 */
namespace Dranovex.Api.Shared.Models
{
    public class UsersByDairyQueryDto : QueryDto
    {
        public bool IncludeDairyRoles { get; set; }
        public ulong? DairyRoleId { get; set; }
        public ulong[] ExcludedUsers { get; set; }
    }
}
