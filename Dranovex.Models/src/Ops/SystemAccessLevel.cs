/*
 * System permission flag bits; None is zero and All combines every named bit.
 */
namespace Dranovex.Models.Ops
{
    using System;

    [Flags]
    public enum SystemAccessLevel : ulong
    {
        None = 0,

        // Implicit Access
        Admin = 1ul << 0,

        /// <summary>
        /// Bits 1 to 7 have no member; bits resume at 8.
        /// </summary>
        SystemMessagesAccess = 1ul << 8, // 256
        PlatformMetricsAccess = 1ul << 9, // 512

        // Promoted Access
        MessageManagement = 1ul << 10, // 1024
        /// <summary>
        /// Bit 11 has no member.
        /// </summary>
        OutgoingIntegrationsManagement = 1ul << 12, // 4096
        CommandGalleryManagement = 1ul << 13, // 8192 
        ProductFeatureManagement = 1ul << 14, // 16384 
        FeatureGalleryManagement = 1ul << 15, // 32768
        UserFeatureManagement = 1ul << 16, // 65536 

        /// <summary>
        /// All equals 128769 (0x1F701); HasFlag(All) is true only when every one of these bits is
        /// set.
        /// </summary>
        All = Admin | SystemMessagesAccess | PlatformMetricsAccess |
            MessageManagement | OutgoingIntegrationsManagement | CommandGalleryManagement |
            ProductFeatureManagement | FeatureGalleryManagement | UserFeatureManagement
    }
}
