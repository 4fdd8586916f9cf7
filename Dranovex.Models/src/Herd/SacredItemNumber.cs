namespace Dranovex.Models.Herd
{
    /// <summary>
    /// This is a white list of fixed item numbers that are supported by the
    /// application. These item numbers are used with Milking to
    /// perform certain logic when an animal record is changed. It is important to maintain consistent definition
    /// of these item numbers to ensure the logic operates as expected.
    /// The description of these item numbers should not be changed, which is not validated by this list, but is
    /// at the discretion of the users.
    /// </summary>
    // The values in the enum should match the calculation type number.
    public enum SacredItemNumber
    {
        /// <summary>
        /// Each value is the calculation type number, so these values must never be renumbered.
        /// </summary>
        ID = 1,
        PEN = 2,
        VC = 3,
        REG = 4,
        EID = 5,
        CBRD = 6,
        DID = 7,
        DREG = 8,
        DBRD = 9,
        SID = 10,
        BDAT = 11,
        EDAT = 12,
        LACT = 13,
        PSTRG = 14,
        RC = 15,
        STAT = 16,
        CAR = 17,
        EDAY = 18,
        EC = 19,
        INT = 20,
        REM = 21,
        SIR1 = 22,
        SIR2 = 23,
        CNTL = 24,
        LSIR = 25,
        SIRC = 26,
        TBRD = 27,
        HDAT = 28,
        FDAT = 29,
        CDAT = 30,
        DDAT = 31,
        PODAT = 32,
        PFDAT = 33,
        PCDAT = 34,
        /// <summary>
        /// 36 is unused in this list.
        /// </summary>
        PDDAT = 35,
        BLDAT = 37,
        ABDAT = 38,
        ADDAT = 39,
        VDAT = 40,
        TDAT = 41,
        ETDAM = 42,
        ADAT = 43,
        TOTM = 44,
        TOTF = 45,
        TOTP = 46,
        RELV = 47,
        TPEN = 48,
        SCC = 49,
        MILK = 50,
        FCM = 51,
        /// <summary>
        /// The leading underscore is needed because a C# name cannot start with a digit.
        /// </summary>
        _305ME = 52,
        PCTP = 53,
        PCTF = 54,
        MEFAC = 55,
        PSIRC = 56,
        PDIM = 57,
        PDOPN = 58,
        PTBRD = 59,
        PTOTM = 60,
        PTOTF = 61,
        PTOTP = 62,
        PVET = 63,
        OLDID = 64,
        DCCP = 65,
        HINT = 66,
        CALF1 = 67,
        CALF2 = 68,
        CALF3 = 69,
        CODA = 70,
        COD1 = 71,
        COD2 = 72,
        XDAT = 73,
        NOTE = 74,
        DIM = 75,
        DOPN = 76,
        DDRY = 77,
        DUE = 78,
        DCC = 79,
        /// <summary>
        /// 80 and 81 are unused here.
        /// </summary>
        TODAY = 82,
        VETC = 83,
        RPRO = 84, // not in T1 manual
        EVT = 85, // not in T1 manual
        DSLH = 86, // not in T1 manual
        AGE = 87, // not in T1Manual
        /// <summary>
        /// 88 is unused here.
        /// </summary>
        TECH = 89, // not in T1 manual
        // Items the app shows that have no calculation type above; BodyConditionScore takes the value of
        // StandardItemNumber.BCS, the others the unused 1000 block.
        BodyConditionScore = 2202,
        LastFourWeekAverageMilk = 1000,
        DaysSinceLastTest = 1001,
        CalvingAge = 1002,
        AgeForHeifer = 1100,
        AgeForCow = 1101,
        ArchivedDate = 1003,
        PregnantDays = 1004,
        AverageMilk = 1005
    };
}
