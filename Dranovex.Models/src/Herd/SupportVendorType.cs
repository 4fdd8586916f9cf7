namespace Dranovex.Models.Herd
{
    /// <summary>
    /// Zero is the platform itself; the other values identify outside data providers.
    /// </summary>
    public enum SupportVendorType
    {
        DRANOVEX = 0,

        /// <summary>Dairy Herd Improvement Association that provides DRANOVEX with herd data</summary>
        DairyOne = 1,

        /// <summary>Dairy Herd Improvement Association that provides DRANOVEX with herd data</summary>
        CanWest = 2,

        /// <summary>Dairy Herd Improvement Association that provides DRANOVEX with herd data</summary>
        Minnesota = 3,

        /// <summary>Dairy Herd Improvement Association that provides DRANOVEX with herd data</summary>
        AgSource = 4,

        /// <summary>Dairy Herd Improvement Association that provides DRANOVEX with herd data</summary>
        International = 5,

        // Genetics Lab for AgSource.  This was created as a placeholder for the vendor logo.
        Cargill = 6
    }
}
