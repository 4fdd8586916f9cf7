namespace Dranovex.Models.Widgets
{
    /// <summary>
    /// Needs to be here as a backup for anything the service can deliver to <br/>
    /// client (or GUI) code. Kind of duplicate
    /// </summary>
    /// <remarks>
    /// These values are unique, with additional ranges added later (i.e. SmaxtecMessagesTable = 4001)<br/>
    /// so Smaxtec directly corresponds to Visualiztion Type for jschema use.<br/>
    /// Note that most of the older ones will be superceded by the few new<br/>
    /// horizontial-only tables. Also note 0 and 1 are used by the service code.
    /// </remarks>
    public enum VisualizationType
    {
        /// <summary>Not specified</summary>
        Undefined = 0,
        /// <summary>Row with Value</summary>
        Value = 1,
        /// <summary>Column with Array</summary>
        Array = 2,
        /// <summary>3 Columns</summary>
        Table = 3,
        /// <summary>
        /// Values 1 to 6 are the basic layouts. Named widgets use blocks starting at 1000, 2000 and
        /// 4000, so a new member belongs in its block at an unused number.
        /// </summary>
        BasicLineChart = 4,
        /// <summary>Weather type table</summary>
        Weather = 5,
        /// <summary>X Day Summary</summary>
        MilkShipment = 6,

        /// <summary>
        /// The 1000 block runs contiguously to 1013. The next member here would be 1014.
        /// </summary>
        CowStats = 1000,
        CalfReport = 1001,
        HeiferCountByAge = 1002,
        PregnancyRisk = 1003,
        ConceptionRate = 1004,
        ProjectedHerdInventory = 1005,
        FeedEquipmentStatus = 1006,
        ParlorChemicalUsage = 1007,
        ParlorStatus = 1008,
        FeedIngredientUsage = 1009,
        CowStatsByDairy = 1010,
        CowStatsForCompany = 1011,
        MonthlyCalfBySireType = 1012,
        NativeCowStats = 1013,

        /// <summary>
        /// KetoMonitor alone occupies the 2000 block.
        /// </summary>
        KetoMonitor = 2000,

        // Smaxtec integration
        SmaxtecActivityGraph = 4000,
        /// <summary>
        /// The 4000 block numbers run contiguously through 4010. Reusing a number would make two
        /// types share one value.
        /// </summary>
        SmaxtecMessagesTable = 4001,
        SmaxtecAnimalNotifications = 4002,
        /// <summary>
        /// Not every member of the 4000 block is a Smaxtec type, despite the heading above.
        /// </summary>
        CubexMedicineInventoryTable = 4003,
        /// <summary>
        /// Nedap Herd Urgents and Health Attentions Overview visualization type
        /// </summary>
        NedapHerdUrgentAndHealthAttentionsOverview = 4004,
        /// <summary>
        /// Grande Milk Quality Overview visualization type
        /// </summary>
        GrandeMilkQualityOverview = 4005,

        /// <summary>
        /// These two members sit between the Grande and Nedap types to keep the block's numbers
        /// consecutive, 4006 and 4007.
        /// </summary>
        MilkBacteriaOverview = 4006,
        DairyDotComMilkQualityOverview = 4007,

        /// <summary>
        /// Nedap Herd Heat Attentions Overview visualization type
        /// </summary>
        NedapHerdHeatAttentionsOverview = 4008,

        /// <summary>
        /// Allflex Health Attentions Overview visualization type
        /// </summary>
        AllflexHealthAttentionsOverview = 4009,

        /// <summary>
        /// Allflex Heat Attentions Overview visualization type
        /// </summary>
        AllflexHeatAttentionsOverview = 4010
    }
}
