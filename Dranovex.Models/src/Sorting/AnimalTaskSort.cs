/*
 * Sort keys for animal tasks; an unset value means CowNumber, which is zero.
 */
namespace Dranovex.Models.Sorting
{
    public enum AnimalTaskSort
    {
        CowNumber,
        PenNumber,
        Identifier
    }
}
