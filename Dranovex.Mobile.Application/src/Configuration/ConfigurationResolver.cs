/*
 * Picks the settings object for the build environment from the compile-time constant
 * CurrentEnvironment, creating a new instance of the matching settings class on each call.
 */
namespace Dranovex.Mobile.Application.Configuration
{
    public static class ConfigurationResolver
    {
        public const Environment CurrentEnvironment = Environment.Production;

        public static IConfigurationSettings GetCurrentConfigurationSettings()
        {
            switch (CurrentEnvironment)
            {
                case Environment.Develop:
                    return new DevConfigurationSettings();
                case Environment.QA:
                    return new QAConfigurationSettings();
                case Environment.Staging:
                    return new StagingConfigurationSettings();
                case Environment.Production:
                // Production and any enum value without its own case both fall through to the
                // production settings.
                default:
                    return new ProductionConfigurationSettings();
            }
        }
    }
}
