/*
 * Type tags for platform setting values; Undefined is zero, so an unset tag reads as Undefined.
 */
namespace Dranovex.Models.Ops
{
    public enum PlatformSettingValueType
    {
        Undefined = 0,
        Date = 1,
        Time = 2,
        Integer = 3,
        Float = 4,
        String = 5,
        Boolean = 6,
        Json = 7,
        ULong = 8,
        FeatureFlag = 9
    }
}
