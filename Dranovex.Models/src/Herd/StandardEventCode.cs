/*
 * Event codes in blocks: fixed codes at 0 to 18 and 255, health and care codes from 2000, and app
 * events from 3000.
 */
using System;

namespace Dranovex.Models.Herd
{
    // Event code definitions are created in system data records tagged #Record=14 (eventCode).
    public enum StandardEventCode
    {
        /// <summary>
        /// FRESH through XID take 1 to 18 implicitly, the same numbers SacredEventCode gives those
        /// names, so reordering them breaks that match.
        /// </summary>
        UNDEFINED = 0,
        FRESH,
        OK,
        RECHK,
        HEAT,
        BRED,
        PREG,
        OPEN,
        PREV,
        MOVE,
        BULLPEN,
        DRY,
        ABORT,
        DNB,
        SOLD,
        DIED,
        CHCK,
        CALFVAC,
        XID,
        SPECIAL = 255,
        /// <summary>
        /// Health and care codes from 2000 to 2032 are all explicit.
        /// </summary>
        BORN = 2000,
        MAST = 2001,
        PNEU = 2002,
        LAME = 2003,
        METR = 2004,
        RP = 2005,
        KETOSIS = 2006,
        MF = 2007,
        DA = 2008,
        CULTURE = 2009,
        MEASURE = 2010,
        VACC = 2011,
        DIARRHEA = 2012,
        OTHER = 2013,
        /// <summary>
        /// Obsolete keeps HEIGHT and WEIGHT with their values, and any code that references them
        /// raises an obsolete warning.
        /// </summary>
        [Obsolete("Use MEASURE instead")]
        HEIGHT = 2014,
        [Obsolete("Use MEASURE instead")]
        WEIGHT = 2015,
        TOGROWR = 2016,
        TRIM = 2017,
        BCS = 2018,
        TEMP = 2019,
        TBTEST = 2020,
        PINKEYE = 2021,
        CYSTIC = 2022,
        CLOSEUP = 2023,
        WEAN = 2024,
        DEHORN = 2025,
        TEATX3 = 2026,
        OVSYNCH = 2027,
        BLSERUM = 2028,
        JOHNES = 2029,
        BLOAT = 2030,
        INJURY = 2031,
        DEWORM = 2032,
        TRANSFER = 3000,
        TASK = 3001,
        // Events the app enters that have no code above.
        AddAnimal = 3002,
        Milking = 3003,
        /// <summary>
        /// A further block starts at 3100 and runs to Parturition at 3105.
        /// </summary>
        InseminationFlushed = 3100,
        FlushInventory = 3101,
        TXFXR = 3102,
        RechkOk = 3103,
        CDate = 3104,
        Parturition = 3105
    }
}
