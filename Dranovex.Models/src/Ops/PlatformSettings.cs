using System;

namespace Dranovex.Models.Ops
{
    /// <summary>
    /// Keys used to look up platform-wide settings. The string values are the stored keys, so
    /// renaming one detaches it from existing data.
    /// </summary>
    public static class PlatformSettings
    {
        // ReSharper disable once UnusedMember.Global
        public static class Roles
        {
            public const string CannedCompanyRoles = "Roles.Company.Canned";
        }

        // ReSharper disable once UnusedMember.Global
        public static class Type
        {
            public const string Languages = "Type.Languages";
        }

        // ReSharper disable once UnusedMember.Global
        public static class Integrations
        {
            /// <summary>
            /// These two keys share the "Integrations.Dairy" prefix with the outgoing keys below,
            /// so a prefix search on it returns all of them.
            /// </summary>
            public const string KetoMonitor = "Integrations.Dairy.KetoMonitor";
            public const string MmmooOgle = "Integrations.Dairy.MmmooOgle";

            public static class Outgoing
            {
                public const string LogSuccessRequests = "Integrations.Dairy.Outgoing.LogSuccessRequests";
                public const string InstallWidgets = "Integrations.Dairy.Outgoing.InstallWidgets";
            }

            public static class Heartbeats
            {
                /// <summary>
                /// The key uses the "Integrations.Zone" prefix even though it sits under
                /// Integrations, so it does not match a search on "Integrations.Dairy".
                /// </summary>
                public const string ParlorFileHeartbeatExpirationInMinutes = "Integrations.Zone.Heartbeats.ParlorFileHeartbeatExpirationInMinutes";
            }
        }

        // ReSharper disable once InconsistentNaming
        public static class OpenIdConnect
        {
            /// <summary>
            /// A platform setting that controls whether ID tokens are signed using the platforms public or private key.</summary>
            public const string UsePublicKey = "OpenIdConnect.UsePublicKey";
        }

        public static class DairySires
        {
            /// <summary>
            /// Page size and day threshold read by the dairy sire synchronization.
            /// </summary>
            public const string SynchronizationPageSize = "DairySires.Synchronization.PageSize";
            public const string SynchronizationThresholdInDays = "DairySires.Synchronization.ThresholdInDays";
        }

        public static class ItemDefinitions
        {
            /// <summary>
            /// The key is spelled "ItemsDefinitions" while the class is named ItemDefinitions; the
            /// stored key must match the string exactly.
            /// </summary>
            public const string BlackList = "ItemsDefinitions.BlackList";
        }  
        
        public static class ZoneIntegrationDispatcher
        {
            public const string Enabled = "ZoneIntegrationDispatcher.Enabled";
        }

        // ReSharper disable once InconsistentNaming
        public static class HerdInventoryKpis
        {
            /// <summary>
            /// Dairies are processed in generation groups of this size, with the configured delay
            /// between groups.
            /// </summary>
            public const string DairiesPerGenerationGroup = "HerdInventoryKpis.DairiesPerGenerationGroup";
            public const string GenerationGroupDelayInMinutes = "HerdInventoryKpis.GenerationGroupDelayInMinutes";
        }

        public static class CarePackage
        {
            public const string DairiesPerGenerationGroup = "CarePackage.DairiesPerGenerationGroup";
            public const string GenerationGroupDelayInMinutes = "CarePackage.GenerationGroupDelayInMinutes";
            public const string PageSize = "CarePackage.PageSize";
        }
        
        public static class HerdChanges
        {
            public const string DownloadLimit = "HerdChanges.DownloadLimit";
        }

        // ReSharper disable once InconsistentNaming
        public static class DefaultBasisDairies
        {
            /// <summary>
            /// Builds one key for each product type from the enum name, for example
            /// "DefaultBasisDairies." followed by the member name. Renaming an enum member
            /// therefore changes the key.
            /// </summary>
            public static string ForProductType(DairyProductType productType)
            {
                return $"{nameof(DefaultBasisDairies)}.{productType}";
            }
        }

        public static class Reporting
        {
            public const string CacheExpirationMinutes = "Reporting.CacheExpirationMinutes";
        }

        // ReSharper disable once InconsistentNaming
        public static class Smaxtec
        {
            /// <summary>
            /// Unlike the other keys, this one carries a full namespace-style prefix.
            /// </summary>
            public const string IntegrationId = "Dranovex.OutgoingIntegrations.Smaxtec.IntegrationId";
        }

        // ReSharper disable once InconsistentNaming
        public static class System
        {
            /// <summary>
            /// A platform setting that contains the user id of the system user.</summary>
            public const string UserId = "System.UserId";
        }

        // ReSharper disable once InconsistentNaming
        public static class Widgets
        {
            /// <summary>
            /// A platform setting that controls issued widget tokens.</summary>
            public const string Tokens = "Widgets.Tokens";
        }
    }
}
