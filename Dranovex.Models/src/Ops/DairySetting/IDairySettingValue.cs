/*
 * A dairy setting value supplies its own setting key through GetSettingKey.
 */
namespace Dranovex.Models.Ops.DairySetting
{
    public interface IDairySettingValue
    {
        string GetSettingKey();
    }
}
