/*
 * Calculation types for animal items, each with an explicit number; members are grouped by kind
 * rather than sorted, and every value is distinct, so each number names one member.
 */
namespace Dranovex.Models.Herd
{
    public enum ItemType
    {
        /// <summary>
        /// StoredItem is 0 and the default; the stored types after it mostly carry their number in
        /// the name, such as StoredDecimalType8 = 8.
        /// </summary>
        StoredItem = 0,
        StoredIntegerType1 = 1,
        StoredIntegerType2 = 2,
        StoredIntegerType3 = 3,
        StoredIntegerType4 = 4,
        StoredIntegerType5 = 5,
        StoredIntegerType6 = 6,
        StoredIntegerType7 = 7,
        StoredDecimalType8 = 8,
        StoredDecimalType9 = 9,
        StoredDecimalType10 = 10,
        StoredDecimalType12 = 12,
        StoredIntegerType16 = 16,
        StoredIntegerType17 = 17,
        StoredDateType18 = 18,
        StoredIntegerType20 = 20,
        StoredIntegerType21 = 21,
        StoredDecimalType22 = 22,
        TimeOfDay = 23,
        StoredIntegerType25 = 25,
        StoredHexType26 = 26,
        StoredInt64Type27 = 27,
        InternationalId = 31,
        StoredIntegerType32 = 32,
        StoredStringType33 = 33,
        StoredDateType41 = 41,
        StoredDecimalType42 = 42,
        /// <summary>
        /// Date arithmetic and date-part types sit from 49 to 61, with MonthOfDate and
        /// MonthAndYearOfDate out at 100 and 130.
        /// </summary>
        DateMinusDateInDays = 49,
        DatePlusConstant = 50,
        DatePlus256PlusX = 51,
        DateTime = 52,
        DateMinusDateInDaysPlus1 = 53,
        DayOfMonth = 58,
        DayOfWeek = 59,
        DateMinusDateInMonths = 60,
        DateMinusConstant = 61,
        MonthOfDate = 100,
        MonthAndYearOfDate = 130,

        /// <summary>
        /// Text and table lookups take 54 to 65, interleaved with the date numbers above.
        /// </summary>
        Substring = 54,
        TableValueLookup = 56,
        PenDescription = 57,
        VetCodeName = 62,
        ReproductionCodeName = 63,
        LookupTable = 64,
        DescriptionTable = 65,

        /// <summary>
        /// Sire items use 19, 69 and 190.
        /// </summary>
        SireDefaultOrSireName = 19,
        SireTagOrStudCode = 69,
        SireComponent = 190,

        /// <summary>
        /// Event items use 66, 70 to 77, 79, 144 to 146 and 173.
        /// </summary>
        NameOfEvent = 66,
        DateOfEvent = 70,
        DaysInMilkOrAgeAtEvent = 71,
        DaysSinceEvent = 72,
        RemarkOfEvent = 73,
        CountOfEvents = 74,
        AgeAtEvent = 75,
        CalfInformation = 76,
        BredInformation = 77,
        ProtocolNumberOfEvent = 79,
        TechnicianNumberOfEvent = 144,
        TechnicianNameOfEvent = 145,
        PenOfEvent = 146,
        DetailOfEvent = 173,

        /// <summary>
        /// Arithmetic types cover 97 to 109 and Round at 118; 100 belongs to MonthOfDate, so
        /// ItemPlusItem starts at 101.
        /// </summary>
        Modulus = 97,
        Minimum = 98,
        Maximum = 99,
        ItemPlusItem = 101,
        ItemMinusItem = 102,
        ItemMultiplyItem = 103,
        ItemDivideItem = 104,
        ItemPlusConstant = 105,
        ItemMinusConstant = 106,
        MultiplyByValue = 107,
        DivideByValue = 108,
        MinimumValue = 109,
        Round = 118,

        /// <summary>
        /// Comparison and milk-production types run from 110 to 129, with DateOfMilkingOnDayX far
        /// off at 220.
        /// </summary>
        Percent = 110,
        EqualToX = 111,
        GreaterThanX = 112,
        LessThanX = 113,
        EqualToItem = 114,
        LessThanItem = 115,
        ItemAndItem = 116,
        ItemOrItem = 117,
        DevFromAvgForMilkingX = 119,
        SingleMilkOnDayX = 120,
        SingleMilkWeeklyAverage = 121,
        WeeklyAverageOnWeekX = 122,
        WeeklyAverageOnItemDays = 123,
        TotalLactationProduction = 124,
        TotalLactationProductionAsOfDimX = 125,
        LactTotalAsOfDate = 126,
        Projected305Production = 127,
        Projected305MatureEquivalentProduction = 128,
        RelativeValue = 129,
        DateOfMilkingOnDayX = 220,

        /// <summary>
        /// Single items sit at 132, 133 and 136; 134 and 135 have no name.
        /// </summary>
        DotID = 132,
        ImrestorStatus = 136,

        Gender = 133,

        /// <summary>
        /// Platform and on-premise ids take 154 and 155.
        /// </summary>
        PlatformID = 154,
        OnPremiseID = 155,

        /// <summary>
        /// PenType is 67; test-day types fill 80 to 89.
        /// </summary>
        PenType = 67,
        TestDayDate = 80,
        TestDayDaysInMilk = 81,
        TestDayMilkWeight = 82,
        TestDayComponent = 83,
        TestDayMisc = 84,
        TestDayCorrectedMilkWeight = 85,
        TestDay305MilkWeight = 86,
        TestDayRelativeValue = 87,
        TestDaySomaticCellCount = 88,
        TestDayPenOrCar = 89,

        /// <summary>
        /// Previous-lactation types take 91 to 95.
        /// </summary>
        PreviousLactationLactationOrRelativeValue = 91,
        PreviousLactationTotalFatOrTotalProtein = 92,
        PreviousLactationTotalMilkOrMatureEquivalentMilk = 93,
        PreviousLactationFreshDateOrConceptionDateOrDryDate = 94,
        PreviousLactationDaysInMilkOrDaysOpenOrDaysDry = 95,

        /// <summary>
        /// Counting and zone types start new blocks at 2000, 2100 and 2200.
        /// </summary>
        CountOfProtocolPlans = 2000,
        CountOfOpenTasksByDate = 2100,
        ZoneInformation = 2200,

        /// <summary>
        /// Boolean conditions on an animal or an entry.
        /// </summary>
        AnimalIsEnrolledInProtocol = 2300,
        AnimalLacksDataField = 2301,
        MilkWithdrawalActive = 2302,
        DateEntryIsIllegal = 2303,
        ReproductionCodeEntryIsIllegal = 2304,
        NumericEntryIsOutOfRange = 2305,
        AnimalHasBeenSoldOrDied = 2306,
        /// <summary>
        /// Birthday types open a separate block from 2400 to 2402.
        /// </summary>
        BirthdayCalf = 2400,
        BirthdayHeifer = 2401,
        BirthdayMaleCalf = 2402
    }
}
