/*
 * Presents one test-day record as a table row: a static map from column to title and formatter
 * turns a numeric column index into header text or a display string. Callers read ColumnCount and
 * then query each index through the two lookup methods, which cast the index to the private Column
 * enum.
 */
using System.Collections.Generic;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class CowTestDayViewModel : IRowViewModel<string>
    {
        /// <summary>
        /// The enum ordinals 0 to 10 are the indexes callers pass in, and this order, not the first
        /// ColumnDefinition argument, decides which entry an index reaches.
        /// </summary>
        private enum Column
        {
            Dim,
            Milk,
            FatPercentage,
            ProteinPercentage,
            FatCorrectedMilk,
            ProjectedMilkProduction,
            RelativeValue,
            SomaticCellCount,
            SomaticCellCountLinearScore,
            MilkUreaNitrogen,
            Pen
        }

        /// <summary>
        /// Built once and shared by every row. Weights go through the user's unit system. Milk is
        /// rounded to whole units (F0), while percentages and scores keep one decimal (F1). A
        /// missing pen gives an empty string.
        /// </summary>
        private static readonly Dictionary<Column, ColumnDefinition<CowTestDayViewModel>> Columns = new Dictionary<Column, ColumnDefinition<CowTestDayViewModel>>()
        {
            [Column.Dim] = new ColumnDefinition<CowTestDayViewModel>(0, LocalizedResources.Herd_DIM, td => $"{td.TestDay.DaysInMilk}"),
            [Column.Milk] = new ColumnDefinition<CowTestDayViewModel>(1, LocalizedResources.Herd_Milk, td => $"{td.TestDay.MilkWeight.WeightInUserSystem():F0}"),
            [Column.FatPercentage] = new ColumnDefinition<CowTestDayViewModel>(2, LocalizedResources.Herd_FatPercentage, td => $"{td.TestDay.PercentFat:F1}"),
            [Column.ProteinPercentage] = new ColumnDefinition<CowTestDayViewModel>(3, LocalizedResources.Herd_ProteinPercentage, td => $"{td.TestDay.PercentProtein:F1}"),
            [Column.FatCorrectedMilk] = new ColumnDefinition<CowTestDayViewModel>(4, LocalizedResources.Herd_FatCorrectedMilk, td => $"{td.TestDay.FatCorrectedMilkWeight.WeightInUserSystem()}"),
            [Column.ProjectedMilkProduction] = new ColumnDefinition<CowTestDayViewModel>(5, LocalizedResources.Herd_MatureEquivalent, td => $"{td.TestDay.MatureEquivalentMilk.WeightInUserSystem()}"),
            [Column.RelativeValue] = new ColumnDefinition<CowTestDayViewModel>(6, LocalizedResources.Herd_RelativeValue, td => $"{td.TestDay.RelativeValue}"),
            [Column.SomaticCellCount] = new ColumnDefinition<CowTestDayViewModel>(7, LocalizedResources.Herd_SomaticCellCount, td => $"{td.TestDay.SomaticCellCount}"),
            [Column.SomaticCellCountLinearScore] = new ColumnDefinition<CowTestDayViewModel>(6, LocalizedResources.Herd_SCCLinearScore, td => $"{td.TestDay.LogSomaticCellCount:F1}"),
            [Column.MilkUreaNitrogen] = new ColumnDefinition<CowTestDayViewModel>(6, LocalizedResources.Herd_MilkUreaNitrogen, td => $"{td.TestDay.MilkUreaNitrogen:F1}"),
            [Column.Pen] = new ColumnDefinition<CowTestDayViewModel>(6, LocalizedResources.Herd_Pen, td => $"{td.TestDay?.Pen?.PenNumber}")
        };

        public CowTestDayViewModel(CowTestDay testDay)
        {
            TestDay = testDay;
        }

        public CowTestDay TestDay { get; }
        
        /// <summary>
        /// Read from UserViewModel on each access rather than stored, so it follows the current
        /// short date format.
        /// </summary>
        public string TestDayDateFormatter => UserViewModel.ShortDateFormat;

        public string GetDisplayValueForIndex(int index)
        {
            // An index with no enum member, such as 11 or -1, still casts but then fails the
            // dictionary lookup with KeyNotFoundException.
            var column = (Column)index;
            return Columns[column].ValueProvider.Invoke(this);
        }

        public string GetColumnNameForIndex(int index)
        {
            var column = (Column)index;
            return Columns[column].ColumnTitle;
        }

        /// <summary>
        /// This is eleven, one entry per Column member, so valid indexes run from 0 to ColumnCount
        /// - 1.
        /// </summary>
        public int ColumnCount => Columns.Count;
    }
}
