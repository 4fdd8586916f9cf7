/*
 * Plain data holder for one dairy cow, with settable properties for its numbers, lactation,
 * reproduction code, status, type, names, source farm and several other identifiers, and no
 * behaviour of its own.
 */
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Domain.CarePackages
{
    public class CowIndex
    {
        public ulong DairyCowId { get; set; }
        public int CowNumber { get; set; }
        public byte CurrentLactation { get; set; }
        public ReproductionCode ReproductionCode { get; set; }
        public CowStatus Status { get; set; }
        public CowType CowType { get; set; }
        public string CowName { get; set; }
        public ulong SourceFarmId { get; set; }
        public string SourceFarm { get; set; }
        public string DisplayCowNumber { get; set; }
        /// <summary>
        /// These two properties are nullable, so a cow may lack either value.
        /// </summary>
        public ulong? DrpcId { get; set; }
        public int? ControlNumber { get; set; }
        public string VisibleId { get; set; }
        public string RegisteredName { get; set; }
        public string IsoId { get; set; }
        public string ElectronicId { get; set; }
    }
}
