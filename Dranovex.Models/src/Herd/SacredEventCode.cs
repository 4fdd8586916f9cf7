namespace Dranovex.Models.Herd
{
    /// <summary>
    /// This is a white list of fixed event codes that are supported by the
    /// application. These codes are used with Milking to perform logic when an event code is
    /// added or cancelled. The corresponding definition of these codes is created in system 
    /// data records tagged #Record=14 (eventCode).
    /// </summary>
    /// <remarks>
    /// DRY - DRY is both a fixed event code and a sacred event code
    /// </remarks>
    public enum SacredEventCode {
        /// <summary>
        /// Values 1 to 18 equal the same-named StandardEventCode members and must stay in line with
        /// them.
        /// </summary>
        FRESH = 1,
        OK = 2,
        RECHK = 3,
        HEAT = 4,
        BRED = 5,
        PREG = 6,
        OPEN = 7,
        PREV = 8,
        MOVE = 9,
        BULLPEN = 10,
        DRY = 11,
        ABORT = 12,
        DNB = 13,
        SOLD = 14,
        DIED = 15,
        CHCK = 16,
        CALFVAC = 17,
        XID = 18,
        /// <summary>
        /// 255 is the largest byte value.
        /// </summary>
        SPECIAL = 255      //for specific and escape purposes
    }
}
