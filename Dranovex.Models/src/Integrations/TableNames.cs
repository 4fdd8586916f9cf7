using Humanizer;

namespace Dranovex.Models.Integrations
{
    public static class TableNames
    {
        /// <summary>
        /// Not Permission related. We use this for On Prem to know what method to call for assign the breeding code.
        /// </summary>
        public const string BreedingCodeDefinitions = "BreedingCodeDefinitions";

        /// <summary>
        /// Not Permission related. We use this for On Prem to know what method to call for assign the disposal code.
        /// </summary>
        public const string DisposalCodeDefinitions = "DisposalCodeDefinitions";

        /// <summary>
        /// Not Permission related. We use this for On Prem to know what method to call for assign the event code.
        /// </summary>
        public const string EventCodeDefinitions = "EventCodeDefinitions";

        /// <summary>
        /// Not Permission related. We use this for On Prem to know what method to call for assign the reproductive code.
        /// </summary>
        public const string ReproductionCodeDefinitions = "ReproductionCodeDefinitions";

        /// <summary>
        /// Not Permission related. We use this for On Prem to know what method to call for assign the vet code.
        /// </summary>
        public const string VetCodeDefinitions = "VetCodeDefinitions";

        /// <summary>
        /// The table name for transmitting users to / from Prem. Part of the DailyTasks UX
        /// </summary>
        public const string DairyTechnicians = "DairyTechnicians";

        /// <summary>
        /// The table name for transmitting protocol plans to / from Prem. Part of the DailyTasks UX
        /// </summary>
        public const string CommandDefinitions = "CommandDefinitions";

        /// <summary>
        /// Table name constants. Feed and Parlor tables use a dotted schema.table form, and these
        /// strings must match the names used by the receiving side.
        /// </summary>
        public const string CowEventTeams = "CowEventTeams";

        public const string CowEvents = "CowEvents";
        public const string Cows = "Cows";
        public const string CowItems = "CowItems";
        public const string CowItemDefinitions = "CowItemDefinitions";
        public const string CowMilkDaily = "CowMilkDaily";
        public const string CowMilkWeeklies = "CowMilkWeeklies";
        public const string CowPrevLacts = "CowPrevLacts";
        public const string CowTestDays = "CowTestDays";
        public const string DairySires = "DairySires";
        public const string FeedEquipment = "Feed.Equipment";
        public const string FeedFeedHistory = "Feed.FeedHistory";
        public const string FeedFeeding = "Feed.Feeding";
        public const string FeedFeedingPeriod = "Feed.FeedingPeriod";
        public const string FeedIngredient = "Feed.Ingredient";
        public const string FeedIngredientLocation = "Feed.IngredientLocation";
        public const string FeedInventoryTransactions = "Feed.InventoryTransactions";
        public const string FeedLocation = "Feed.Locations";
        public const string FeedPen = "Feed.Pen";
        public const string FeedPenDailyHistory = "Feed.PenDailyHistory";
        public const string FeedRecipe = "Feed.Recipe";
        public const string FeedRecipeAlternate = "Feed.RecipeAlternate";
        public const string FeedRecipeInstruction = "Feed.RecipeInstruction";
        public const string FeedVendors = "Feed.Vendors";
        public const string FreshTables = "FreshTables";
        public const string LookupDescriptions = "LookupDescriptions";
        public const string LookupItems = "LookupItems";
        public const string MobileCowEventEntry = "MobileCowEventEntry";
        public const string OverheadItems = "OverheadItems";
        public const string ParlorMilkings = "Parlor.Milkings";
        public const string ParlorMilkParlors = "Parlor.MilkParlors";
        public const string ParlorWashings = "Parlor.Washings";
        public const string Pens = "Pens";
        public const string ProtocolDefinitions = "ProtocolDefinitions";
        public const string SourceFarms = "SourceFarms";

        /// <returns> True if the table name corresponds with a table that contains a cow or cows whose information essentially is
        /// all of the information on the cow.
        /// 
        /// FALSE means the table contains selected information about a cow.
        /// 
        /// NOTE: Cows is a special table that only contains a
        /// few rows and few columns. It is indeed a subset of cow information but the information in other tables (CowMilkDaily)
        /// doesn't depend on it. Therefore, it can be a base table. That's why it is in this method.</returns>
        public static bool IsCowRelatedTable(string tableName)
        {
            // Table names are compared exactly and with case sensitivity. Null or an unknown name
            // returns false.
            switch (tableName)
            {
                case Cows:
                case CowItems:
                case CowEvents:
                case CowMilkDaily:
                case CowMilkWeeklies:
                case CowPrevLacts:
                case CowTestDays:
                    return true;
            }

            return false;
        }

        /// <returns> True if the table contains information that is configured per dairy.</returns>
        public static bool IsHerdConfigurationRelatedTable(string tableName)
        {
            // Tables that hold per-dairy configuration; no name returns true from both this method
            // and IsCowRelatedTable.
            switch (tableName)
            {
                case BreedingCodeDefinitions:
                case CommandDefinitions:
                case CowEventTeams:
                case DisposalCodeDefinitions:
                case EventCodeDefinitions:
                case ProtocolDefinitions:
                case ReproductionCodeDefinitions:
                case VetCodeDefinitions:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Maps a table to the column that stores its data. Both lookup tables share one column,
        /// and any other name, including null, is returned unchanged.
        /// </summary>
        public static string GetColumnName(string tableName)
        {
            switch (tableName)
            {
                case FreshTables:
                    return "FreshConfiguration";
                case LookupItems:
                case LookupDescriptions:
                    return "ItemLookupTables";
                case CowItemDefinitions:
                    return "ItemDefinitions";
                default:
                    return tableName;
            }
        }
    }
}
