/*
 * Holds fixed herd numbers: the first lactation number and the calf age limit in days.
 */
namespace Dranovex.Models.Herd
{
    public static class AnimalConstants
    {
		public const int FirstLactation = 1;
		public const int CalfAgeLimitInDays = 90;
	}
}
