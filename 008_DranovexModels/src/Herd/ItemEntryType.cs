using Dranovex.Models.Herd;

namespace Dranovex.Models.Herd
{
    /// <summary>
    /// Members run 0 to 12 in the order listed; append new types at the end.
    /// </summary>
    public enum ItemEntryType
    {
        #region Parts of a Line That Are Credited

        Value,
        Item,
        Prompt,
        Picklist,
        ReproductionCode,
        BreedingCode,
        DisposalCode,
        Technician,
        Sire,
        Pen,
        Embryo,
        Dam,
        Calf,

        #endregion

        /// <summary>
        /// Entries the phone builds itself: a milking, and an event assigned from the cow search.
        /// </summary>
        Milking,
        Event,
        Number
    }
}
