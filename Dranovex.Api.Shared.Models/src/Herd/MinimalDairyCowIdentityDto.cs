/*
 * A small cow identity record implementing ICowIdentityDto. It holds the ids, sex, lactation,
 * name, species type and herd status, plus an optional control number and ready-made visible and
 * display ids.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class MinimalDairyCowIdentityDto : ICowIdentityDto
    {
        public ulong Id { get; set; }
        public int CowNumber { get; set; }
        public string IsoId { get; set; }
        public string ElectronicId { get; set; }
        public bool IsMale { get; set; }
        /// <summary>
        /// Lactation is a byte, so it holds 0 to 255.
        /// </summary>
        public byte Lactation { get; set; }
        public string CowName { get; set; }
        public int SpeciesType { get; set; }
        public int? ControlNumber { get; set; }
        public string VisibleId { get; set; }
        public string DisplayCowNumber { get; set; }
        public DairyCowHerdStatus HerdStatus { get; set; }
    }
}
