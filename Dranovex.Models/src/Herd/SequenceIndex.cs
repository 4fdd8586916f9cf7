/*
 * Positions counted from the start as 1 to 3, and from the end as 101 and 102.
 */
namespace Dranovex.Models.Herd
{
    public enum SequenceIndex
    {
        First = 1,
        Second = 2,
        Third = 3,
        Last = 101,
        SecondToLast = 102
    }
}
