/*
 * Two named values, 2 and 5, with no member for 0.
 */
namespace Dranovex.Models.Herd
{
    public enum CalfBits
    {
        Calf1 = 2,
		Calf2 = 5
    }
}
