/*
 * Groups of herd changes numbered 1 to 16 from Worklist; default(HerdChangeGroup) is 0, which has
 * no name.
 */
namespace Dranovex.Models.Herd
{
    public enum HerdChangeGroup
    {
        Worklist = 1,
        ItemEntry,
        EventEntry,
        AnimalRecord,
        AnyBreedingCode,
        AnyCommandDefinition,
        AnyDisposalCode,
        AnyEventCodeDefinition,
        AnyItemDefinition,
        AnyProtocolDefinition,
		AnyReproductionCodeDefinition,
		AnyOverheadItem,
		AnyPen,
		AnyDairySire,
		AnyTechnician,
		AnyVetCodeDefinition
    }
}
