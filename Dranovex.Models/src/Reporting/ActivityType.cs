/*
 * Reporting activity kinds; values run 1 to 5, with DairyCowIdentitiesError at 503 and
 * FixupTestDaySummariesBreedCode at 1000.
 */
namespace Dranovex.Models.Reporting
{
    public enum ActivityType
    {
        Undefined = 0,
        CommandResultLog = 1,
        DairyLoad = 2,
        DairyCowIdentities = 3,
        TestDaySummariesGeneration = 4,
        DairyInventoriesGeneration = 5,
		DairyCowIdentitiesError = 503,
        FixupTestDaySummariesBreedCode = 1000
    }
}
