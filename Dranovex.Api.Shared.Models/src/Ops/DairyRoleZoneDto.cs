/*
 * Links a dairy role to one zone by zone id.
 */
namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyRoleZoneDto
    {
        public ulong ZoneId { get; set; }
    }
}
