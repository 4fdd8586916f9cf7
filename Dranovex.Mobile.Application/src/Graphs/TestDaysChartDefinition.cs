/*
 * Builds the axis definitions for the test-days chart from the resolved theme and the static Units
 * setting. Each Axes property calls its factory on every read, so each read returns a new instance
 * that reflects the current Units. AxesList gathers the eight axes in Id order. Only Milk,
 * FatCorrectedMilk and ProjectedMilkProduction take their ranges from GetMax and GetIncrement,
 * which switch on the Axis enum and Units. Units should therefore be set before any axis is read.
 */
using System.Collections.Generic;
using MvvmCross;
using Dranovex.Mobile.Application.Themes.Interface;
using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Application.Graphs
{
    public static class TestDaysChartDefinition
    {
        /// <summary>
        /// Resolved once, when the class is first used, so ITheme must already be registered in the
        /// IoC container. A failed resolve surfaces as a type-initialization error.
        /// </summary>
        static readonly ITheme Theme = Mvx.IoCProvider.Resolve<ITheme>();

        public const int MaxTestDays = 14;
        public static class Axes
        {
            /// <summary>
            /// Each access builds a new definition, so edits to a returned instance are not kept
            /// and a later Units change takes effect on the next read.
            /// </summary>
            public static AxisDefinition Milk => GetMilkAxisDefiniton();
            public static AxisDefinition PercentageFat => GetPercentageFatAxisDefinition();
            public static AxisDefinition PercentageProtein => GetPercentageProteinAxisDefinition();
            public static AxisDefinition FatCorrectedMilk => GetFatCorrectedMilkAxisDefinition();
            public static AxisDefinition ProjectedMilkProduction => GetProjectedMilkProductionAxisDefinition();
            public static AxisDefinition RelativeValue => GetRelativeValueAxisDefinition();
            public static AxisDefinition SomaticCellCountLinearScore => GetSomaticCellCountLinearScoreAxisDefinition();
            public static AxisDefinition MilkUreaNitrogen => GetMilkUreaNitrogenAxisDefinition();
        }

        /// <summary>
        /// A new list is built on every access, and its order matches the Id values 0 to 7, so an
        /// item's index equals its Id.
        /// </summary>
        public static IList<AxisDefinition> AxesList => 
            new List<AxisDefinition>
            {
                Axes.Milk, 
                Axes.PercentageFat, 
                Axes.PercentageProtein,
                Axes.FatCorrectedMilk,
                Axes.ProjectedMilkProduction,
                Axes.RelativeValue,
                Axes.SomaticCellCountLinearScore,
                Axes.MilkUreaNitrogen
            };

        /// <summary>
        /// Every factory and both range helpers read this value when an axis is built, not when the
        /// class loads.
        /// </summary>
        public static MeasurementSystemType Units { get; set; }

        /// <summary>
        /// Label and range depend on Units: Metric gives 0 to 100 in steps of 25, any other value
        /// gives 0 to 200 in steps of 50, which is four intervals in both cases.
        /// </summary>
        private static AxisDefinition GetMilkAxisDefiniton()
            => new AxisDefinition
               {
                   Id = 0,
                   Name = LocalizedResources.Herd_Milk, 
                   Label = Units == MeasurementSystemType.Metric ? LocalizedResources.Herd_TestDays_LeftAxis_Metric : LocalizedResources.Herd_TestDays_LeftAxis,
                   Color = Theme.YAxis1,
                   Minimum = 0,
                   Maximum = GetMax(Axis.Milk),
                   Increment = GetIncrement(Axis.Milk),
               };

        /// <summary>
        /// Fixed 0 to 10 scale in steps of 2.5 whatever Units is; Label is not set, so it stays
        /// null.
        /// </summary>
        private static AxisDefinition GetPercentageFatAxisDefinition()
            => new AxisDefinition
               {
                   Id = 1,
                   Name = LocalizedResources.Herd_FatPercentage,
                   Color = Theme.YAxis2,
                   Minimum = 0,
                   Maximum = 10,
                   Increment = 2.5,
               };

        private static AxisDefinition GetPercentageProteinAxisDefinition() 
            => new AxisDefinition
               {
                   Id = 2,
                   Name = LocalizedResources.Herd_ProteinPercentage,
                   Color = Theme.YAxis3,
                   Minimum = 0,
                   Maximum = 10,
                   Increment = 2.5,
               };

        private static AxisDefinition GetFatCorrectedMilkAxisDefinition() 
            => new AxisDefinition
               {
                   Id = 3,
                   Name = LocalizedResources.Herd_FatCorrectedMilk,
                   Color = Theme.YAxis4,
                   Minimum = 0,
                   Maximum = GetMax(Axis.FatCorrectedMilk),
                   Increment = GetIncrement(Axis.FatCorrectedMilk),
               };

        /// <summary>
        /// Metric gives 5000 to 25000 in steps of 2500, which is eight intervals; otherwise the
        /// axis runs 10000 to 50000 in steps of 5000, also eight intervals.
        /// </summary>
        private static AxisDefinition GetProjectedMilkProductionAxisDefinition() 
            => new AxisDefinition
               {
                   Id = 4,
                   Name = LocalizedResources.Herd_MatureEquivalent,
                   Color = Theme.YAxis5,
                   Minimum = Units == MeasurementSystemType.Metric ? 5000 : 10000,
                   Maximum = GetMax(Axis.ProjectedMilkProduction),
                   Increment = GetIncrement(Axis.ProjectedMilkProduction),
               };

        /// <summary>
        /// Fixed 0 to 200 in steps of 50, independent of Units.
        /// </summary>
        private static AxisDefinition GetRelativeValueAxisDefinition() 
            => new AxisDefinition
               {
                   Id = 5,
                   Name = LocalizedResources.Herd_RelativeValue,
                   Color = Theme.YAxis6,
                   Minimum = 0,
                   Maximum = 200,
                   Increment = 50,
               };

        private static AxisDefinition GetSomaticCellCountLinearScoreAxisDefinition()
            => new AxisDefinition
               {
                   Id = 6,
                   Name = LocalizedResources.Herd_SCCLinearScore,
                   Color = Theme.YAxis7,
                   Minimum = 0,
                   Maximum = 10,
                   Increment = 2.5,
               };

        /// <summary>
        /// 0 to 25 split into four intervals of 6.25.
        /// </summary>
        private static AxisDefinition GetMilkUreaNitrogenAxisDefinition()
            => new AxisDefinition
               {
                   Id = 7,
                   Name = LocalizedResources.Herd_MilkUreaNitrogen,
                   Color = Theme.YAxis8,
                   Minimum = 0,
                   Maximum = 25,
                   Increment = 6.25,
               };
        
        /// <summary>
        /// Only ProjectedMilkProduction has its own maximum. Every other Axis value, including Milk
        /// and FatCorrectedMilk, falls to the default, and any Units other than Metric takes the
        /// larger figure.
        /// </summary>
        private static double GetMax(Axis axis)
        {
            switch (axis)
            {
                case Axis.ProjectedMilkProduction:
                    return Units == MeasurementSystemType.Metric ? 25000 : 50000;
                default: 
                    return Units == MeasurementSystemType.Metric ? 100 : 200;
            }
        }
        
        /// <summary>
        /// Mirrors GetMax, so each axis keeps a maximum-to-increment ratio of 4 (100/25 or 200/50),
        /// or 10 for projected production (25000/2500 or 50000/5000).
        /// </summary>
        private static double GetIncrement(Axis axis)
        {
            switch (axis)
            {
                case Axis.ProjectedMilkProduction:
                    return Units == MeasurementSystemType.Metric ? 2500 : 5000;
                default: 
                    return Units == MeasurementSystemType.Metric ? 25 : 50;
            }
        }

        /// <summary>
        /// Axis Ids are set as literals in the factories, not taken from this enum, so reordering
        /// these members would not change any Id.
        /// </summary>
        public enum Axis
        {
            Milk,
            FatPercentage,
            ProteinPercentage,
            FatCorrectedMilk,
            ProjectedMilkProduction,
            RelativeValue,
            SomaticCellCountLinearScore,
            MilkUreaNitrogen
        }
    }
}
