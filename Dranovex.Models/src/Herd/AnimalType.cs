/*
 * Animal kinds by life stage and sex; Undefined is 0.
 */
namespace Dranovex.Models.Herd
{
    public enum AnimalType
    {
        Undefined,
        Calf,
        Heifer,
        Cow,
        Bull
    }
}
