/*
 * Reads an OutgoingIntegrationStatus as bit flags by masking its integer value.
 */
namespace Dranovex.Models.Ops
{
    public static class OutgoingIntegrationStatusExtensions
    {
        public static bool IsEnabled( this OutgoingIntegrationStatus outgoingIntegrationStatus )
        {
            // Mask 63 keeps bits 0–5, so 32 & 63 = 32 counts as enabled, while 64 & 63 = 0 does
            // not.
            return ((int)outgoingIntegrationStatus & 63) > 0;
        }

        public static bool IsVisible( this OutgoingIntegrationStatus outgoingIntegrationStatus )
        {
            // Mask 30 keeps bits 1–4, so a value of 1 or 32 gives 0 and is not visible.
            return ((int)outgoingIntegrationStatus & 30) > 0;
        }
    }
}
