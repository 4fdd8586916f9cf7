/*
 * Presents one previous lactation of a cow as a table row whose cells and headers are looked up by
 * integer column index. Each index is cast to the Column enum and resolved through a static table
 * of column definitions, each holding a title and a value function. The days-in-milk, days-open
 * and days-dry columns switch between day counts and dates according to IsInDateMode, which
 * changes both their cell text and their header text.
 */
using MvvmCross.ViewModels;
using System.Collections.Generic;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Data.Entities;
using ColumnDefinition = Dranovex.Mobile.Application.Helpers.ColumnDefinition<Dranovex.Mobile.Application.ViewModels.CowPrevLactViewModel>;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class CowPrevLactViewModel : MvxViewModel, IRowViewModel<string>
    {
        #region Fields

        /// <summary>
        /// Backs IsInDateMode; starts false, so rows show day counts until switched.
        /// </summary>
        private bool _isInDateMode;

        #endregion

        #region Ctor

        public CowPrevLactViewModel(CowPrevLact prevLact)
        {
            PrevLact = prevLact;
        }

        #endregion


        #region Properties
        public CowPrevLact PrevLact { get; }


        public string PrevLactDateFormatter => UserViewModel.ShortDateFormat;

        public int Lactation => PrevLact.Lactation;

        /// <summary>
        /// Raises a change notification only when the value actually changes; setting the same
        /// value is silent.
        /// </summary>
        public bool IsInDateMode
        {
            get => _isInDateMode;
            set
            {
                if (_isInDateMode == value) return;

                _isInDateMode = value;
                RaisePropertyChanged(() => IsInDateMode);
            }
        }

        /// <summary>
        /// Not read here; the owning list view model sets it when it builds the rows.
        /// </summary>
        public bool IsCurrent { get; set; }

        #endregion


        #region Operations

        #region IRowViewModel implementation

        /// <summary>
        /// The index is cast straight to Column, so 0 is Age and 8 is RelativeValue; an index
        /// outside 0–8 has no dictionary entry and throws.
        /// </summary>
        public string GetDisplayValueForIndex(int index) => Columns[(Column)index].ValueProvider(this);

        /// <summary>
        /// The three switchable columns have empty titles in the table, so their headers come from
        /// here instead; for example, index 2 in date mode gives the conception-date header.
        /// </summary>
        public string GetColumnNameForIndex(int index)
        {
            var column = (Column)index;
            return column switch
            {
                Column.DaysInMilk => IsInDateMode ? LocalizedResources.Herd_FreshDate : LocalizedResources.Herd_DIM,
                Column.DaysOpen => IsInDateMode ? LocalizedResources.Herd_ConceptionDate : LocalizedResources.Herd_DaysOpen,
                Column.DaysDry => IsInDateMode ? LocalizedResources.Herd_DryDate : LocalizedResources.Herd_DaysDry,
                _ => Columns[column].ColumnTitle
            };
        }

        public int ColumnCount => Columns.Count;
        #endregion

        /// <summary>
        /// Built once for all rows; each value function receives the row and reads from it, so one
        /// table serves every instance.
        /// </summary>
        private static readonly Dictionary<Column, ColumnDefinition> Columns = new Dictionary<Column, ColumnDefinition>
        {
            { Column.Age, new ColumnDefinition(0, LocalizedResources.Herd_Age, pl => pl.PrevLact.Age ?? "") },
            { Column.DaysInMilk, new ColumnDefinition(1, string.Empty, pl => pl.GetValueForColumn(Column.DaysInMilk) ?? "") },
            { Column.DaysOpen, new ColumnDefinition(2, string.Empty, pl => pl.GetValueForColumn(Column.DaysOpen) ?? "") },
            { Column.DaysDry, new ColumnDefinition(3, string.Empty, pl => pl.GetValueForColumn(Column.DaysDry) ?? "") },
            { Column.TotalMilk, new ColumnDefinition(4, LocalizedResources.Herd_TotalMilk, pl => $"{pl.PrevLact.TotalMilk.WeightInUserSystem()}") },
            { Column.TotalFat, new ColumnDefinition(5, LocalizedResources.Herd_TotalFat, pl => $"{pl.PrevLact.TotalFat.WeightInUserSystem()}") },
            { Column.TotalProtein, new ColumnDefinition(6, LocalizedResources.Herd_TotalProtein, pl => $"{pl.PrevLact.TotalProtein.WeightInUserSystem()}") },
            { Column.MatureEquivalent, new ColumnDefinition(7, LocalizedResources.Herd_MatureEquivalent, pl => $"{pl.PrevLact.MatureEquivalent.WeightInUserSystem()}") },
            { Column.RelativeValue, new ColumnDefinition(8, LocalizedResources.Herd_RelativeValue, pl => $"{pl.PrevLact.RelativeValue}") }
        };

        /// <summary>
        /// Member order must match the indexes used in Columns and in the index casts above.
        /// </summary>
        public enum Column
        {
            Age,
            DaysInMilk,
            DaysOpen,
            DaysDry,
            TotalMilk,
            TotalFat,
            TotalProtein,
            MatureEquivalent,
            RelativeValue
        }


        /// <summary>
        /// Returns null for every column other than the three switchable ones; the value functions
        /// in Columns turn that null into an empty string. In date mode DaysInMilk yields FreshDate
        /// formatted with the user's short date format, and otherwise the day count.
        /// </summary>
        internal string GetValueForColumn(Column column) => column switch
        {
            Column.DaysInMilk => IsInDateMode ? PrevLact.FreshDate.ToString(UserViewModel.ShortDateFormat, true) : $"{PrevLact.DaysInMilk}",
            Column.DaysOpen => IsInDateMode ? PrevLact.ConceptionDate.ToString(UserViewModel.ShortDateFormat, true) : $"{PrevLact.DaysOpen}",
            Column.DaysDry => IsInDateMode ? PrevLact.DryDate.ToString(UserViewModel.ShortDateFormat, true) : $"{PrevLact.DaysDry}",
            _ => null
        };

        #endregion
    }
}
