/*
 * Stores each settings value through the plugin's ISettings as a JSON string, so any serializable
 * type fits in one string slot, and reading deserializes it back into the requested type.
 */
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Dranovex.Mobile.Infrastructure.Settings
{
    public interface ILocalSettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue);

        void AddOrUpdateValue<T>(string key, T value);

        void Remove(string key);
    }

    /// <summary>
    /// Keeps any value in the device settings as its JSON text.
    /// </summary>
    public class LocalSettings : ILocalSettings
    {
        private readonly ISettings _settings;

        public LocalSettings(ISettings settings)
        {
            _settings = settings;
        }

        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            var json = _settings.GetValueOrDefault(key, null);
            // Only a missing key gives defaultValue; a null that was stored as the JSON text null
            // comes back as null for reference types.
            return json == null ? defaultValue : JsonConvert.DeserializeObject<T>(json);
        }

        public void AddOrUpdateValue<T>(string key, T value)
        {
            _settings.AddOrUpdateValue(key, JsonConvert.SerializeObject(value));
        }

        public void Remove(string key)
        {
            _settings.Remove(key);
        }
    }
}
