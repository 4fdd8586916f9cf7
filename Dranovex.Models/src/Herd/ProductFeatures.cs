/*
 * Gathers one ProductFeature setting for each area of the herd product. These cover the code and
 * item definitions, reference lists such as sires, source farms and technicians, and the stored
 * animal, event, test-day, previous-lactation and milk-weight data. They also cover the report,
 * worklist and protocol galleries and builders, among other areas. Every property is a plain
 * settable reference to a ProductFeature from the Ops namespace, so an area that is not set stays
 * null and callers must expect that. The properties are independent; nothing here ties one to
 * another.
 */
using Dranovex.Models.Ops;

namespace Dranovex.Models.Herd
{
    public class ProductFeatures
    {
        public ProductFeature BreedingCodeDefinitions { get; set; }

        public ProductFeature DisposalCodeDefinitions { get; set; }

        public ProductFeature ItemDefinitions { get; set; }

        public ProductFeature EventCodeDefinitions { get; set; }

        public ProductFeature EventTeams { get; set; }

        public ProductFeature ProtocolDefinitions { get; set; }

        public ProductFeature ReproductionCodeDefinitions { get; set; }

        public ProductFeature FreshConfiguration { get; set; }

        public ProductFeature DairySires { get; set; }

        public ProductFeature SourceFarms { get; set; }

        public ProductFeature Technicians { get; set; }

        public ProductFeature VetCodeDefinitions { get; set; }

        public ProductFeature Dashboards { get; set; }

        public ProductFeature OverheadItems { get; set; }

        public ProductFeature Parentage { get; set; }

        public ProductFeature Animals { get; set; }

        public ProductFeature Embryos { get; set; }

        /// <summary>
        /// The Stored properties form a set, one for each kind of stored herd data, from items and
        /// events to daily and weekly milk weights.
        /// </summary>
        public ProductFeature StoredItems { get; set; }

        public ProductFeature StoredEvents { get; set; }

        public ProductFeature StoredTestdays { get; set; }

        public ProductFeature StoredPrevlacts { get; set; }

        public ProductFeature StoredDailyMilkweights { get; set; }

        public ProductFeature StoredWeeklyMilkweights { get; set; }

        /// <summary>
        /// Galleries and builders come in pairs for reports, worklists and protocols, each pair as
        /// separate properties.
        /// </summary>
        public ProductFeature ReportGallery { get; set; }

        public ProductFeature ReportBuilder { get; set; }

        public ProductFeature CommandLine { get; set; }

        public ProductFeature WorklistGallery { get; set; }

        public ProductFeature WorklistBuilder { get; set; }

        public ProductFeature Worklists { get; set; }

        public ProductFeature TestdaySummaries { get; set; }

        public ProductFeature ProtocolGallery { get; set; }

        public ProductFeature ProtocolBuilder { get; set; }

        public ProductFeature AnimalTask { get; set; }

    }
}
