using System;

namespace Dranovex.Models.Ops
{
    /// <summary>
    /// Int flags; Basis sits alone at bit 30, leaving bits 5 to 29 free.
    /// </summary>
    [Flags]
    public enum DairyProductType
    {
        None = 0,

        /// <summary>DairyComp 305 Upload</summary>
        DCU = 1 << 0,

        /// <summary>DairyComp 305 GrandObserver</summary>
        DCGO = 1 << 1,

        /// <summary>DairyComp 305 PRO</summary>
        DCPRO = 1 << 2,

        /// <summary>Zone Comp Free</summary>
        ZCF = 1 << 3,

        /// <summary>Cargill</summary>
        Cargill = 1 << 4,

        /// <summary>
        /// Product lines named by the apps and the language lists.
        /// </summary>
        DRANOVEX = 1 << 5,

        DRANOVEXOnly = 1 << 6,

        Cooperative = 1 << 7,

        Dairy = 1 << 8,

        Vac = 1 << 9,

        SoloData = 1 << 10,

        Beef = 1 << 11,

        Conventional = 1 << 12,

        CowManagement = 1 << 13,

        Basis = 1 << 30,

        DCLite = 1 << 14
    }
}
