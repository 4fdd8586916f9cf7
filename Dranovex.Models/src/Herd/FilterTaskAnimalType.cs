/*
 * Animal filter for tasks; AllAnimals is the 0 default.
 */
namespace Dranovex.Models.Herd
{
    public enum FilterTaskAnimalType
    {
        AllAnimals,
        OnlyCows,
        OnlyHeifers,
    }
}
