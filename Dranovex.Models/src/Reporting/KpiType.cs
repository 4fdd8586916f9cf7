namespace Dranovex.Models.Reporting
{
    /// <summary>KPI format</summary>
    /// <remarks>scope.record_type.{address separated by '.'}.metric</remarks>
    public static class KpiType
    {
        // dranovex.herd.cows.reproduction.ConceptionRate
        public const string CowsConceptionRate = "dranovex.herd.cows.reproduction.ConceptionRate";

        // dranovex.herd.heifers.reproduction.ConceptionRate
        public const string HeifersConceptionRate = "dranovex.herd.heifers.reproduction.ConceptionRate";

        // dranovex.herd.heifers.Count
        public const string HeifersCount = "dranovex.herd.heifers.Count";

        // dranovex.herd.cows.Count
        public const string CowsCount = "dranovex.herd.cows.Count";

        // dranovex.herd.heifers.ages.Over12Months
        public const string HeifersOver12Months = "dranovex.herd.heifers.ages.Over12Months";

        // dranovex.herd.heifers.changes.BornCount
        public const string HeifersBornCount = "dranovex.herd.heifers.changes.BornCount";

        // dranovex.herd.heifers.reproduction.OpenCount
        public const string HeifersOpenCount = "dranovex.herd.heifers.reproduction.OpenCount";

        // dranovex.herd.cows.reproduction.OpenCount
        public const string CowsOpenCount = "dranovex.herd.cows.reproduction.OpenCount";

        // dranovex.herd.heifers.reproduction.PregnantCount
        public const string HeifersPregnantCount = "dranovex.herd.heifers.reproduction.PregnantCount";

        // dranovex.herd.cows.reproduction.PregnantCount
        public const string CowsPregnantCount = "dranovex.herd.cows.reproduction.PregnantCount";

        // dranovex.herd.heifers.reproduction.DryCount
        public const string HeifersDryCount = "dranovex.herd.heifers.reproduction.DryCount";

        // dranovex.herd.cows.reproduction.DryCount
        public const string CowsDryCount = "dranovex.herd.cows.reproduction.DryCount";
    }
}
