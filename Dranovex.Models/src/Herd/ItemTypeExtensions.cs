/*
 * Classifies ItemType values by the kind of value they produce and supplies input limits for the
 * stored ones. A type counts as stored when its enum number is below 49 and as calculated
 * otherwise. The four public lists sort stored types into integer, unsigned 64-bit, decimal and
 * date kinds, and switch statements add the calculated types of each kind. GetItemValueType
 * applies these checks in a fixed order to give one ItemValueType, while StoredValueTypes is a
 * fixed map for a listed set of types. GetItemTypeConstraints returns a new constraints object on
 * each call, matched to the type's kind.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Models.Herd
{
    public static class ItemTypeExtensions
    {
        /// <summary>
        /// The op2 value that switches TestDaySomaticCellCount from an integer result to a decimal
        /// one.
        /// </summary>
        const int Op2_LogDecimal = 1;

        /// <summary>
        /// Stored and calculated types are split by enum number alone, so any new ItemType member
        /// must take a number on the correct side of this boundary.
        /// </summary>
        const int FirstCalculatedItemType = 49;

        public const int SireItemType = 0x13;

        public static bool IsStoredItemType(this ItemType itemType) => (int)itemType < FirstCalculatedItemType;

        public static bool IsCalculatedItemType(this ItemType itemType) => (int)itemType >= FirstCalculatedItemType;

        public static bool IsStoredIntegerType(this ItemType itemType) => StoredIntegerTypes.Contains(itemType);

        public static bool IsStoredInt64Type(this ItemType itemType) => StoredInt64Types.Contains(itemType);

        public static bool IsStoredDecimalType(this ItemType itemType) => StoredDecimalTypes.Contains(itemType);

        /// <summary>
        /// Passes op1 and op2 as 0, so TestDaySomaticCellCount counts here as an integer type; it
        /// is numeric either way.
        /// </summary>
        public static bool IsNumericItemType(this ItemType itemType) =>
            itemType.IsIntegerItemType(0, 0) || itemType.IsDecimalItemType(0, 0) || itemType.IsInt64ItemType();

        public static bool IsIntegerItemType(this ItemType itemType, int op1, int op2)
        {
            // Stored integer types, TimeOfDay among them, are matched first through the list; the
            // switch then covers the other types with whole-number results.
            if (StoredIntegerTypes.Contains(itemType))
            {
                return true;
            }

            switch (itemType)
            {
                case ItemType.TimeOfDay:
                case ItemType.DateMinusDateInDays:
                case ItemType.DateMinusDateInDaysPlus1:
                case ItemType.DateMinusDateInMonths:
                case ItemType.PenType:
                case ItemType.DaysInMilkOrAgeAtEvent:
                case ItemType.DaysSinceEvent:
                case ItemType.CountOfEvents:
                case ItemType.AgeAtEvent:
                case ItemType.ProtocolNumberOfEvent:
                case ItemType.TestDayDaysInMilk:
                case ItemType.TestDay305MilkWeight:
                case ItemType.TestDayRelativeValue:
                case ItemType.PreviousLactationLactationOrRelativeValue:
                case ItemType.PreviousLactationTotalFatOrTotalProtein:
                case ItemType.PreviousLactationTotalMilkOrMatureEquivalentMilk:
                case ItemType.PreviousLactationDaysInMilkOrDaysOpenOrDaysDry:
                // Minimum, Maximum and Round appear here and also in IsDecimalItemType, so both
                // methods return true for them. GetItemValueType asks this method first and
                // therefore reports them as Integer.
                case ItemType.Minimum:
                case ItemType.Maximum:
                case ItemType.Round:
                case ItemType.LactTotalAsOfDate:
                case ItemType.TechnicianNumberOfEvent:
                    return true;

                // When op2 equals 1 the somatic cell count is a decimal instead, and
                // IsDecimalItemType returns true for exactly that case, so the two methods never
                // both claim it.
                case ItemType.TestDaySomaticCellCount:
                    return op2 != Op2_LogDecimal;
            }

            return false;
        }

        public static bool IsInt64ItemType(this ItemType itemType) => StoredInt64Types.Contains(itemType);

        public static bool IsDecimalItemType(this ItemType itemType, int op1, int op2)
        {
            if (StoredDecimalTypes.Contains(itemType))
            {
                return true;
            }

            switch (itemType)
            {
                case ItemType.TestDayMilkWeight:
                case ItemType.TestDayComponent:
                case ItemType.TestDayMisc:
                case ItemType.TestDayCorrectedMilkWeight:
                case ItemType.Minimum:
                case ItemType.Maximum:
                case ItemType.DivideByValue:
                case ItemType.Percent:
                case ItemType.Round:
                case ItemType.DevFromAvgForMilkingX:
                case ItemType.SingleMilkOnDayX:
                case ItemType.SingleMilkWeeklyAverage:
                case ItemType.Projected305Production:
                case ItemType.Projected305MatureEquivalentProduction:
                case ItemType.RelativeValue:
                    return true;

                case ItemType.TestDaySomaticCellCount:
                    return op2 == Op2_LogDecimal;

                case ItemType.WeeklyAverageOnWeekX:
                case ItemType.WeeklyAverageOnItemDays:
                case ItemType.TotalLactationProduction:
                case ItemType.TotalLactationProductionAsOfDimX:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// StoredDateType41 counts as a date here, even though GetItemValueType reports it as
        /// DateTime.
        /// </summary>
        public static bool IsDateItemType(this ItemType itemType)
        {
            if (StoredDateTypes.Contains(itemType))
            {
                return true;
            }

            switch (itemType)
            {
                case ItemType.DatePlusConstant:
                case ItemType.DatePlus256PlusX:
                case ItemType.DateTime:
                case ItemType.DateMinusConstant:
                case ItemType.DateOfEvent:
                case ItemType.TestDayDate:
                case ItemType.PreviousLactationFreshDateOrConceptionDateOrDryDate:
                case ItemType.DateOfMilkingOnDayX:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only the listed flag-like types count as boolean. There is no stored boolean list, so
        /// GetStoredValueType never returns bool.
        /// </summary>
        public static bool IsBooleanItemType(this ItemType itemType)
        {
            switch (itemType)
            {
                case ItemType.AnimalIsEnrolledInProtocol:
                case ItemType.AnimalLacksDataField:
                case ItemType.MilkWithdrawalActive:
                case ItemType.DateEntryIsIllegal:
                case ItemType.ReproductionCodeEntryIsIllegal:
                case ItemType.NumericEntryIsOutOfRange:
                case ItemType.AnimalHasBeenSoldOrDied:
                    return true;
            }

            return false;
        }

        public static Type GetStoredValueType(this ItemType itemType)
        {
            // Calculated types have no stored value type, so null comes back and callers must
            // check for it.
            if (itemType.IsCalculatedItemType())
            {
                return null;
            }

            if (StoredIntegerTypes.Contains(itemType))
            {
                return typeof(int);
            }

            if (StoredInt64Types.Contains(itemType))
            {
                return typeof(ulong);
            }

            if (StoredDecimalTypes.Contains(itemType))
            {
                return typeof(decimal);
            }

            if (StoredDateTypes.Contains(itemType))
            {
                return typeof(DateTimeOffset);
            }

            // Any stored type outside the four lists is treated as text, whatever StoredValueTypes
            // maps it to.
            return typeof(string);
        }

        public static ItemValueType GetItemValueType(this ItemType itemType, int op1, int op2)
        {
            // The four special cases are checked before the kind tests. Without them, TimeOfDay
            // would be Integer through StoredIntegerTypes and StoredDateType41 would be Date.
            // After that, the order integer, Int64, decimal, date, boolean settles overlaps, so
            // Minimum with op2 0 gives Integer; anything unmatched is String.
            switch (itemType)
            {
                case ItemType.StoredDateType41:
                    return ItemValueType.DateTime;
                case ItemType.SireDefaultOrSireName:
                    return ItemValueType.Sire;
                case ItemType.TimeOfDay:
                    return ItemValueType.Time;
                // InternationalId is reported as Eid here, while StoredValueTypes maps it to
                // String.
                case ItemType.InternationalId:
                    return ItemValueType.Eid;
                default:
                    if (itemType.IsIntegerItemType(op1, op2))
                    {
                        return ItemValueType.Integer;
                    }
                    if (itemType.IsInt64ItemType())
                    {
                        return ItemValueType.Int64;
                    }
                    if (itemType.IsDecimalItemType(op1, op2))
                    {
                        return ItemValueType.Float;
                    }
                    if (itemType.IsDateItemType())
                    {
                        return ItemValueType.Date;
                    }
                    if (itemType.IsBooleanItemType())
                    {
                        return ItemValueType.Boolean;
                    }
                    return ItemValueType.String;
            }
        }

        /// <summary>
        /// Any type missing from StoredValueTypes gives Undefined and not a KeyNotFoundException.
        /// </summary>
        public static ItemValueType ToStoredValueTypeOrUndefined(this ItemType itemType)
        {
            if (!StoredValueTypes.ContainsKey(itemType))
            {
                return ItemValueType.Undefined;
            }

            return StoredValueTypes[itemType];
        }

        /// <summary>
        /// Each call builds a new object, so a caller may change the returned limits without
        /// affecting later calls. Types with no case below get a bare ItemConstraints with
        /// IsRequired false and a null DefaultValue.
        /// </summary>
        public static ItemConstraints GetItemTypeConstraints(this ItemType itemType)
        {
            switch (itemType)
            {
                // StoredIntegerType1 and the five types in the next case share the range 0 to 255
                // and a default of 0.
                case ItemType.StoredIntegerType1:
                    return new IntegerItemConstraints
                    {
                        DefaultValue = 0,
                        MinimumValue = 0,
                        MaximumValue = 0xff
                    };
                case ItemType.StoredIntegerType2:
                case ItemType.StoredIntegerType3:
                case ItemType.StoredIntegerType4:
                case ItemType.StoredIntegerType5:
                case ItemType.StoredIntegerType6:
                    return new IntegerItemConstraints
                    {
                        DefaultValue = 0,
                        MinimumValue = 0,
                        MaximumValue = 0xff
                    };
                case ItemType.StoredIntegerType7:
                    return new IntegerItemConstraints
                    {
                        DefaultValue = 0,
                        MinimumValue = -127,
                        MaximumValue = 127
                    };
                case ItemType.StoredIntegerType16:
                    return new IntegerItemConstraints
                    {
                        DefaultValue = 0,
                        MinimumValue = -16000,
                        MaximumValue = 16000
                    };
                case ItemType.StoredIntegerType17:
                    return new IntegerItemConstraints
                    {
                        DefaultValue = 0,
                        MinimumValue = 0,
                        MaximumValue = 0x7fff
                    };
                case ItemType.StoredIntegerType20:
                    return new IntegerItemConstraints
                    {
                        DefaultValue = 0,
                        MinimumValue = 0,
                        MaximumValue = 320000
                    };
                case ItemType.StoredIntegerType21:
                    return new IntegerItemConstraints
                    {
                        DefaultValue = 0,
                        MinimumValue = -160000,
                        MaximumValue = 160000
                    };
                case ItemType.StoredIntegerType25:
                    return new IntegerItemConstraints
                    {
                        DefaultValue = 0,
                        MinimumValue = 0,
                        MaximumValue = 65000
                    };
                case ItemType.StoredIntegerType32:
                    return new IntegerItemConstraints
                    {
                        DefaultValue = 0,
                        MinimumValue = int.MinValue,
                        MaximumValue = int.MaxValue
                    };
                // DefaultValue is boxed as ulong so that it matches MinimumValue and MaximumValue
                // in type.
                case ItemType.StoredInt64Type27:
                    return new Int64ItemConstraints()
                    {
                        DefaultValue = (ulong)0,
                        MinimumValue = (ulong)0,
                        MaximumValue = ulong.MaxValue
                    };
                case ItemType.StoredDecimalType8:
                    return new DecimalItemConstraints
                    {
                        DefaultValue = 0m,
                        MinimumValue = 0m,
                        MaximumValue = 25.5m
                    };
                case ItemType.StoredDecimalType9:
                    return new DecimalItemConstraints
                    {
                        DefaultValue = 0m,
                        MinimumValue = -12.7m,
                        MaximumValue = 12.7m
                    };
                case ItemType.StoredDecimalType10:
                    return new DecimalItemConstraints
                    {
                        DefaultValue = 0m,
                        MinimumValue = 0m,
                        MaximumValue = 127.5m
                    };
                case ItemType.StoredDecimalType12:
                    return new DecimalItemConstraints
                    {
                        DefaultValue = 0m,
                        MinimumValue = 0m,
                        MaximumValue = 2.55m
                    };
                case ItemType.StoredDecimalType22:
                    return new DecimalItemConstraints
                    {
                        DefaultValue = 0m,
                        MinimumValue = -320m,
                        MaximumValue = 320m
                    };
                // The int bounds convert implicitly to decimal, giving a range from int.MinValue
                // to int.MaxValue.
                case ItemType.StoredDecimalType42:
                    return new DecimalItemConstraints
                    {
                        DefaultValue = 0m,
                        MinimumValue = int.MinValue,
                        MaximumValue = int.MaxValue
                    };

                case ItemType.InternationalId:
                    return new StringItemConstraints
                    {
                        DefaultValue = string.Empty,
                        MinimumLength = 0,
                        MaximumLength = 15
                    };
                // MaximumLength is not set here, so it keeps its default of 0.
                case ItemType.StoredStringType33:
                    return new StringItemConstraints
                    {
                        DefaultValue = string.Empty,
                        MinimumLength = 0
                    };
                // TimeOfDay is limited like StoredIntegerType25, to integers from 0 to 65000.
                case ItemType.TimeOfDay:
                    return new IntegerItemConstraints
                    {
                        DefaultValue = 0,
                        MinimumValue = 0,
                        MaximumValue = 65000
                    };
                // Both stored date types get DateItemConstraints with no properties set, so
                // MinimumValue keeps its default.
                case ItemType.StoredDateType18:
                case ItemType.StoredDateType41:
                    return new DateItemConstraints();
            }

            return new ItemConstraints();
        }

        /// <summary>
        /// A fixed map from type to value kind for the listed types, read by
        /// ToStoredValueTypeOrUndefined. It differs from GetItemValueType for InternationalId,
        /// which is String here but Eid there.
        /// </summary>
        public static readonly Dictionary<ItemType, ItemValueType> StoredValueTypes = new Dictionary<ItemType, ItemValueType>
        {
            { ItemType.StoredIntegerType1, ItemValueType.Integer },
            { ItemType.StoredIntegerType2, ItemValueType.Integer },
            { ItemType.StoredIntegerType3, ItemValueType.Integer },
            { ItemType.StoredIntegerType4, ItemValueType.Integer },
            { ItemType.StoredIntegerType5, ItemValueType.Integer },
            { ItemType.StoredIntegerType6, ItemValueType.Integer },
            { ItemType.StoredIntegerType7, ItemValueType.Integer },
            { ItemType.StoredDecimalType8, ItemValueType.Float },
            { ItemType.StoredDecimalType9, ItemValueType.Float },
            { ItemType.StoredDecimalType10, ItemValueType.Float },
            { ItemType.StoredDecimalType12, ItemValueType.Float },
            { ItemType.StoredIntegerType16, ItemValueType.Integer },
            { ItemType.StoredIntegerType17, ItemValueType.Integer },
            { ItemType.StoredInt64Type27, ItemValueType.Int64 },
            { ItemType.StoredDateType18, ItemValueType.Date },
            { ItemType.SireDefaultOrSireName, ItemValueType.Sire },
            { ItemType.StoredIntegerType20, ItemValueType.Integer },
            { ItemType.StoredIntegerType21, ItemValueType.Integer },
            { ItemType.StoredDecimalType22, ItemValueType.Float },
            { ItemType.TimeOfDay, ItemValueType.Time },
            { ItemType.StoredIntegerType25, ItemValueType.Integer },
            { ItemType.InternationalId, ItemValueType.String },
            { ItemType.StoredIntegerType32, ItemValueType.Integer },
            { ItemType.StoredStringType33, ItemValueType.String },
            { ItemType.StoredDateType41, ItemValueType.DateTime },
            { ItemType.StoredDecimalType42, ItemValueType.Float }
        };

        /// <summary>
        /// Membership here drives IsStoredIntegerType, the first check in IsIntegerItemType, and
        /// GetStoredValueType. TimeOfDay is included, so its stored value type is int.
        /// </summary>
        public static readonly List<ItemType> StoredIntegerTypes = new List<ItemType>
        {
            ItemType.StoredIntegerType1,
            ItemType.StoredIntegerType2,
            ItemType.StoredIntegerType3,
            ItemType.StoredIntegerType4,
            ItemType.StoredIntegerType5,
            ItemType.StoredIntegerType6,
            ItemType.StoredIntegerType7,
            ItemType.StoredIntegerType16,
            ItemType.StoredIntegerType17,
            ItemType.StoredIntegerType20,
            ItemType.StoredIntegerType21,
            ItemType.TimeOfDay,
            ItemType.StoredIntegerType25,
            ItemType.StoredIntegerType32
        };

        /// <summary>
        /// The only unsigned 64-bit type; GetStoredValueType maps it to ulong, and its constraints
        /// span the whole ulong range.
        /// </summary>
        public static readonly List<ItemType> StoredInt64Types = new List<ItemType>
        {
            ItemType.StoredInt64Type27
        };

        /// <summary>
        /// Stored decimal kinds, mapped to decimal by GetStoredValueType; each one has a matching
        /// DecimalItemConstraints case.
        /// </summary>
        public static readonly List<ItemType> StoredDecimalTypes = new List<ItemType>
        {
            ItemType.StoredDecimalType8,
            ItemType.StoredDecimalType9,
            ItemType.StoredDecimalType10,
            ItemType.StoredDecimalType12,
            ItemType.StoredDecimalType22,
            ItemType.StoredDecimalType42
        };

        /// <summary>
        /// Stored date kinds, mapped to DateTimeOffset by GetStoredValueType.
        /// </summary>
        public static readonly List<ItemType> StoredDateTypes = new List<ItemType>
        {
            ItemType.StoredDateType18,
            ItemType.StoredDateType41
        };
    }
}
