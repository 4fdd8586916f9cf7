/*
 * ZoneHeartbeat is nullable, so an unset value differs from zero.
 */
namespace Dranovex.Api.Shared.Models
{
    public class CacheMinutesToExpireOptions
    {
        public const string SectionName = "CacheMinutesToExpire";
        public int? ZoneHeartbeat { get; set; }
    }
}
