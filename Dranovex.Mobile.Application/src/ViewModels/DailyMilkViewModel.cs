#region Contributors

using MvvmCross;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Graphs;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Data.Entities;

#endregion Contributors

namespace Dranovex.Mobile.Application.ViewModels
{
    /// <summary>
    /// One table row for a single milking: summary values for that milking, then its weight on each
    /// of up to eight recent days.
    /// </summary>
    public class DailyMilkViewModel : IRowViewModel<string>
    {
        #region Constants

        private const string DefaultValue = "0";

        #endregion Constants

        #region Fields

        /// <summary>
        /// Dictionary of milkings ordered by date from most recent to the oldest, where every key will represent a 
        /// column index starting with index 2, since index 0(Deviation), and index 1(Today), are fix column mapping for the column index
        /// and MilkIndex(daily milk).
        /// </summary>
        private readonly Dictionary<int, CowDailyMilk> _orderedMilkings;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates the daily milk row for the given milking
        /// </summary>
        /// <param name="milking">The milking to fetch the values for</param>
        /// <param name="dailyMilkProduction">The production data</param>
        public DailyMilkViewModel(DailyMilkProduction dailyMilkProduction, int milking)
        {
            DailyMilkProduction = dailyMilkProduction;
            Milking = milking;

            var expected = DailyMilkProduction.Expected.MilkWeights.FirstOrDefault(m => m.Milking == milking)?.Weight.WeightInUserSystem();

            Expected = expected.GetValueOrDefault().GetRound();
            var average = DailyMilkProduction.Average.MilkWeights.FirstOrDefault(m => m.Milking == milking)?.Weight.WeightInUserSystem();
            Average = average.GetValueOrDefault().GetRound();

            var deviation = DailyMilkProduction.Deviation.MilkWeights.FirstOrDefault(m => m.Milking == milking)?.Weight.WeightInUserSystem();
            Deviation = deviation.GetValueOrDefault().GetRound();

            // Newest first, so key 0 is the most recent day, shown under the Today column.
            var orderedMilkings = DailyMilkProduction.DailyMilk.OrderByDescending(dm => dm.Date).ToList();

            // At most eight days are kept, one for each day column (1 to 8); older days are
            // dropped.
            if (orderedMilkings.Count > 8)
            {
                orderedMilkings = orderedMilkings.Take(8).ToList();
            }

            _orderedMilkings = new Dictionary<int, CowDailyMilk>();

            Values = new List<string>();

            for (var i = 0; i < orderedMilkings.Count; i++)
            {
                // Key i is the day's position in the newest-first list, so Values[i] and
                // GetValue(i) refer to the same day.
                _orderedMilkings[i] = orderedMilkings[i];

                Values.Add(GetValue(i));
            }
        }

        #endregion Constructors

        #region Properties

        public int Milking { get; }

        public decimal Expected { get; }

        public decimal Average { get; }

        public decimal Deviation { get; }

        public List<string> Values { get; }

        public DailyMilkProduction DailyMilkProduction { get; }

        #endregion Properties

        #region Methods

        public string GetDisplayValueForIndex(int index)
        {
            var column = Columns[index];

            return column.ValueProvider(this);
        }

        /// <summary>
        /// Columns 0 and 1 have fixed titles. Column n &gt;= 2 is titled with the date of day n -
        /// 1, the same day Columns[n] reads through GetValue(n - 1); for example, column 2 shows
        /// the second newest day.
        /// </summary>
        public string GetColumnNameForIndex(int index) => index <= 1? Columns[index].ColumnTitle : _orderedMilkings.TryGetValue(index - 1, out var day) ? day.Date?.ToString(UserViewModel.DayAndMonthFormat) : string.Empty;

        /// <summary>
        /// A missing day, or a day with no weight for this row's milking, shows "0" rather than an
        /// empty cell.
        /// </summary>
        public string GetValue(int index)
        {
            if (!_orderedMilkings.ContainsKey(index))
            {
                return DefaultValue;
            }

            var milkWeight = _orderedMilkings[index].MilkWeights.FirstOrDefault(mw => mw.Milking == Milking);

            return milkWeight == null
                ? DefaultValue
                : $"{milkWeight.Weight.WeightInUserSystem().GetRound()}";
        }

        /// <summary>
        /// Days or milkings that are missing give false, so placeholder zeros are never marked as
        /// estimated.
        /// </summary>
        public bool IsEstimated(int index)
        {
            if (!_orderedMilkings.ContainsKey(index))
            {
                return false;
            }

            var milkWeight = _orderedMilkings[index].MilkWeights.FirstOrDefault(mw => mw.Milking == Milking);

            return milkWeight != null && milkWeight.Estimated;
        }

        #endregion Methods

        #region Fields
        /// <summary>
        /// Helps to fix the current pattern of mapping columns, where just one code map the defined values to the UI, 
        /// given a dictionary of columns with a unique id, which represent the index and a class to handle the necessary information.
        /// Some columns will have this properties mapped to empty values at the moment, due to the logic did not contemplated it.
        /// </summary>
        private static readonly Dictionary<int, ColumnDefinition<DailyMilkViewModel>> Columns = new Dictionary<int, ColumnDefinition<DailyMilkViewModel>>()
        {
            { 0, new ColumnDefinition<DailyMilkViewModel>(0, LocalizedResources.Herd_DailyMilk_Deviation, (dm) => $"{dm.Deviation}")},
            { 1, new ColumnDefinition<DailyMilkViewModel>(1, LocalizedResources.Herd_DailyMilk_Today, (dm) => dm.GetValue(0)) },
            { 2, new ColumnDefinition<DailyMilkViewModel>(2, string.Empty, (dm) => dm.GetValue(1)) },
            { 3, new ColumnDefinition<DailyMilkViewModel>(3, string.Empty, (dm) => dm.GetValue(2)) },
            { 4, new ColumnDefinition<DailyMilkViewModel>(4, string.Empty, (dm) => dm.GetValue(3)) },
            { 5, new ColumnDefinition<DailyMilkViewModel>(5, string.Empty, (dm) => dm.GetValue(4)) },
            { 6, new ColumnDefinition<DailyMilkViewModel>(6, string.Empty, (dm) => dm.GetValue(5)) },
            { 7, new ColumnDefinition<DailyMilkViewModel>(7, string.Empty, (dm) => dm.GetValue(6)) },
            { 8, new ColumnDefinition<DailyMilkViewModel>(8, string.Empty, (dm) => dm.GetValue(7)) }
        };

        /// <summary>
        /// Always nine (deviation plus eight days), however many days the production data holds.
        /// </summary>
        public int ColumnCount => Columns.Count;

        #endregion Fields
    }
}
