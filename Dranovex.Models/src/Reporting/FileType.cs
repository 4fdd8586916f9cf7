namespace Dranovex.Models.Reporting
{
    /// <summary>
    /// Parlor file kinds use blocks of ten that match the vendor numbers in ZoneIntegrationType:
    /// Taurus 100, Gea 110, Delaval 120, Boumatic 130, Afi 140.
    /// </summary>
    public enum FileType
    {
        SharedFile = 0,
        CarePackage = 1,

        /// <summary>
        /// A file that contains all the data that is sent to the integrations, except for the parlors.
        /// It is entirely json formatted.
        /// </summary>
        IntegrationClient = 2,

        /// <summary>
        /// A file, that is used by the parlors to start a herd sync. 
        /// It contains the row data of all the animals, that presented in the roundtable module of a herd.
        /// </summary>
        MorSync = 3,

        // Standard Solution Format
        SSF = 4,

        // Delaval Nettlezone Files
        DNL = 5,

        /// <summary>
        /// 6 is unassigned.
        /// </summary>
        AgSourceDMEvents = 7,

        Alert = 8,


        /// <summary>
        /// Within each vendor block, offset 0 is Milk, 1 is MilkJson, 2 is DranovexHerdStatus, 3 is
        /// ParlorHerdStatus and 4 is Sorts.
        /// </summary>
        TaurusMilk = 100,
        TaurusMilkJson = 101,
        TaurusDranovexHerdStatus = 102,
        TaurusParlorHerdStatus = 103,
        TaurusSorts = 104,

        GeaMilk = 110,
        GeaMilkJson = 111,
        GeaDranovexHerdStatus = 112,
        GeaParlorHerdStatus = 113,
        GeaSorts = 114,

        DelavalMilk = 120,
        DelavalMilkJson = 121,
        DelavalDranovexHerdStatus = 122,
        DelavalParlorHerdStatus = 123,
        DelavalSorts = 124,
        DelavalSortsJson = 125,
        DelavalHolds = 126,

        BoumaticMilk = 130,
        BoumaticMilkJson = 131,
        BoumaticDranovexHerdStatus = 132,

        AfiMilk = 140,
        AfiMilkJson = 141,
        AfiDranovexHerdStatus = 142,
        /// <summary>
        /// Afi has an extra herd status variant at offset 3, where the other vendors put
        /// ParlorHerdStatus.
        /// </summary>
        AfiDranovexHerdStatusWithHealthSection = 143
    }
}
