/*
 * Value kinds in three runs: Undefined 0 to Hex 16, SetCompletedCell 100 to String_Base64 104, and
 * Number 200 to Text 210.
 */
namespace Dranovex.Models.Herd
{
    public enum ItemValueType
    {
        Undefined,
        Cow,
        Sire,
        Pen,
        Technician,
        Eid,
        Date,
        Time,
        Integer,
        Float,
        String,
        Boolean,
        DateTime,
        Calf,
        Int64,
        Embryo,
        Hex,
        // The app's own set-completed cell; set apart so values above can grow.
        SetCompletedCell = 100,
        Numeric,
        Decimal,
        Array,
        String_Base64,
        /// <summary>
        /// Number and Photo are 200 and 201; 202 and 203 are unnamed before Days at 204.
        /// </summary>
        Number = 200,
        Photo = 201,
        Days = 204,
        Duration = 205,
        TimeSpan = 206,
        NumericId = 207,
        CalfNumber = 208,
        Long = 209,
        Text = 210
    }
}
