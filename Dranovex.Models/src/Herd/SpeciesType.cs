/*
 * Species kinds; Undefined is the 0 default.
 */
namespace Dranovex.Models.Herd
{
    public enum SpeciesType
    {
        Undefined,
        Cow,
        Goat,
        Camel
    }
}
