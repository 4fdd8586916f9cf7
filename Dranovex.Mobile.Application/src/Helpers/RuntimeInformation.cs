/*
 * Holds the client platform, version string and device language given at construction; all three
 * are read-only afterwards.
 */
using System;

namespace Dranovex.Mobile.Application.Helpers
{
    public class RuntimeInformation
    {
        public RuntimeInformation(ClientType platform, string version, string deviceLanguage)
        {
            Platform = platform;
            Version = version;
            DeviceLanguage = deviceLanguage;
        }

        public ClientType Platform { get; }

        public string Version { get; }

        public string DeviceLanguage { get; }
    }
}
