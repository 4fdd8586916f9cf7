/*
 * Four RFID scanner model names as string constants. Being const, their values are copied into
 * each caller at compile time.
 */
namespace Dranovex.Mobile.Application.Helpers
{
    public static class RfidScanners
    {
        public const string Lpr = "LPR";
        public const string Rs420 = "RS420";
        public const string Awr300 = "AWR300";
        public const string Apr600 = "APR600";
    }

}
