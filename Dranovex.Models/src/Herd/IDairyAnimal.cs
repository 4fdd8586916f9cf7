/*
 * Adds identity, sex, pen and herd status to the id, cow number and lactation of IItemValues, all
 * settable.
 */
namespace Dranovex.Models.Herd
{
    public interface IDairyAnimal : IItemValues
    {
        string DisplayCowNumber { get; set; }
        string CowName { get; set; }
        DairyCowHerdStatus HerdStatus { get; set; }
        bool IsMale { get; set; }
        /// <summary>
        /// Holds both the pen id and the pen number.
        /// </summary>
        ulong PenId { get; set; }
        ushort PenNumber { get; set; }
        SpeciesType SpeciesType { get; set; }
        int? ControlNumber { get; set; }
        string VisibleId { get; set; }
        string ElectronicId { get; set; }
        string IsoId { get; set; }
    }
}
