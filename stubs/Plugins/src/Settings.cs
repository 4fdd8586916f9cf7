// Stand-in for Plugin.Settings (Xam.Plugins.Settings, not served here): a key/value store kept in a JSON file whose path is
// DRANOVEX_SETTINGS_FILE, or dranovex-settings.json in the temp folder; a fileName argument picks a sibling file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);
        bool GetValueOrDefault(string key, bool defaultValue, string fileName = null);
        int GetValueOrDefault(string key, int defaultValue, string fileName = null);
        long GetValueOrDefault(string key, long defaultValue, string fileName = null);
        double GetValueOrDefault(string key, double defaultValue, string fileName = null);
        DateTime GetValueOrDefault(string key, DateTime defaultValue, string fileName = null);
        bool AddOrUpdateValue(string key, string value, string fileName = null);
        bool AddOrUpdateValue(string key, bool value, string fileName = null);
        bool AddOrUpdateValue(string key, int value, string fileName = null);
        bool AddOrUpdateValue(string key, long value, string fileName = null);
        bool AddOrUpdateValue(string key, double value, string fileName = null);
        bool AddOrUpdateValue(string key, DateTime value, string fileName = null);
        void Remove(string key, string fileName = null);
        void Clear(string fileName = null);
        bool Contains(string key, string fileName = null);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings(
            Environment.GetEnvironmentVariable("DRANOVEX_SETTINGS_FILE") is string path && path.Length > 0
                ? path
                : Path.Combine(Path.GetTempPath(), "dranovex-settings.json"));
    }

    internal sealed class FileSettings : ISettings
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly string _path;
        private readonly object _gate = new object();
        public FileSettings(string path) { _path = path; }

        private string PathOf(string fileName) =>
            string.IsNullOrEmpty(fileName) ? _path : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(_path)), fileName + ".json");

        private Dictionary<string, string> Read(string fileName)
        {
            var path = PathOf(fileName);
            return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>() : new Dictionary<string, string>();
        }

        private void Write(string fileName, Dictionary<string, string> values)
        {
            var path = PathOf(fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }

        private T Get<T>(string key, T defaultValue, string fileName, Func<string, T> parse)
        {
            lock (_gate) return Read(fileName).TryGetValue(key, out var raw) && raw != null ? parse(raw) : defaultValue;
        }

        private bool Set(string key, string value, string fileName)
        {
            lock (_gate)
            {
                var values = Read(fileName);
                if (values.TryGetValue(key, out var old) && old == value) return false;
                values[key] = value;
                Write(fileName, values);
                return true;
            }
        }

        public string GetValueOrDefault(string key, string defaultValue, string fileName = null) => Get(key, defaultValue, fileName, s => s);
        public bool GetValueOrDefault(string key, bool defaultValue, string fileName = null) => Get(key, defaultValue, fileName, bool.Parse);
        public int GetValueOrDefault(string key, int defaultValue, string fileName = null) => Get(key, defaultValue, fileName, s => int.Parse(s, Inv));
        public long GetValueOrDefault(string key, long defaultValue, string fileName = null) => Get(key, defaultValue, fileName, s => long.Parse(s, Inv));
        public double GetValueOrDefault(string key, double defaultValue, string fileName = null) => Get(key, defaultValue, fileName, s => double.Parse(s, Inv));
        public DateTime GetValueOrDefault(string key, DateTime defaultValue, string fileName = null) => Get(key, defaultValue, fileName, s => DateTime.Parse(s, Inv, DateTimeStyles.RoundtripKind));
        public bool AddOrUpdateValue(string key, string value, string fileName = null) => Set(key, value, fileName);
        public bool AddOrUpdateValue(string key, bool value, string fileName = null) => Set(key, value.ToString(), fileName);
        public bool AddOrUpdateValue(string key, int value, string fileName = null) => Set(key, value.ToString(Inv), fileName);
        public bool AddOrUpdateValue(string key, long value, string fileName = null) => Set(key, value.ToString(Inv), fileName);
        public bool AddOrUpdateValue(string key, double value, string fileName = null) => Set(key, value.ToString("R", Inv), fileName);
        public bool AddOrUpdateValue(string key, DateTime value, string fileName = null) => Set(key, value.ToString("O", Inv), fileName);

        public void Remove(string key, string fileName = null)
        {
            lock (_gate)
            {
                var values = Read(fileName);
                if (values.Remove(key)) Write(fileName, values);
            }
        }

        public void Clear(string fileName = null)
        {
            lock (_gate) Write(fileName, new Dictionary<string, string>());
        }

        public bool Contains(string key, string fileName = null)
        {
            lock (_gate) return Read(fileName).ContainsKey(key);
        }
    }
}
