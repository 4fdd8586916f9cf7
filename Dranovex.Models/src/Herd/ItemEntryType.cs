/*
 * Entry kinds numbered in two runs: Value 0 through IDReader 23 implicitly, then explicit input
 * kinds from String 200 to PenSelection 221.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Models.Herd
{
    public enum ItemEntryType
    {
        #region Parts of a Line That Are Credited

        /// <summary>
        /// Value is 0 and the default; adding a member before IDReader shifts every later implicit
        /// value.
        /// </summary>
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
        ValueSingleSelect,
        AddImage,
        Step,
        DoubleStep,
        Note,
        Timer,
        DateSelect,
        PregnancyRateDetermination,
        IDReader,
        /// <summary>
        /// Explicit values from 200 keep these fixed when the run above grows.
        /// </summary>
        String = 200,
        Number = 201,
        Switch = 202,
        Date = 203,
        Slider = 204,
        Boolean = 205,
        CowSearch = 206,
        Group = 207,
        List = 208,
        Lookup = 209,
        SwitchTrue = 210,
        SwitchFalse = 211,
        YesNo = 212,
        Plan = 213,
        Rule = 214,
        Inv = 215,
        Donor = 216,
        Local = 217,
        Spot = 218,
        Text = 219,
        Override = 220,
        PenSelection = 221
    }
}
