namespace Dranovex.Models.Ops
{
    /// <summary>
    /// Zero is Undefined; each defined company kind has its own fixed value.
    /// </summary>
    public enum CompanyType
    {
        Undefined = 0,

        /// <summary>Organization that produces and sells or consumes milk</summary>
        Dairy = 1,

        /// <summary>Organization that provides veterinary services</summary>
        VeterinaryPractice = 2,

        /// <summary>Organization that provides nutrition consulting services</summary>
        NutritionConsulting = 3,

        /// <summary>Organization that provides raw data for dairies in the USA</summary>
        DairyHerdImprovementAssociation = 4,

        /// <summary>Vendor that provides raw data for dairies outside the USA</summary>
        DairyRecordProcessingCenter = 5,

        /// <summary>Provider of nutritional value for cows based on proximity and ICM</summary>
        MilkProcessor = 6,

        /// <summary>Organization that produces and sells pharmaceuticals</summary>
        Pharmaceutical = 7,

        /// <summary>Organization that provides Artificial Insemination services</summary>
        ArtificialInsemination = 8,

        /// <summary>Organization that provides sex-selected sperm and related test results service</summary>
        GenomicsLab = 9,

        /// <summary>Organization that produces feeds as raw material ingredients</summary>
        FeedMill = 10,

        /// <summary>Organization that buys feeds from multiple raw material ingredient sources and provides its feed IDs</summary>
        FeedBroker = 11
    }
}
