/*
 * Sort keys for sires; an unset value means SireDefault, which is zero.
 */
namespace Dranovex.Models.Sorting
{
    public enum DairySireSort
    {
        SireDefault,
        IsoId,
        SireName,
        StudCode,
        Breed
    }
}
