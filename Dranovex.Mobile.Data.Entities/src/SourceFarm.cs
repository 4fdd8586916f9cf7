/*
 * Holds one source farm of a dairy: its number, name and herd code.
 */
namespace Dranovex.Mobile.Data.Entities
{
    public class SourceFarm
    {
        public ulong Id { get; set; }
        
        public int SourceFarmNumber { get; set; }
        
        public string SourceFarmName { get; set; }
        
        public string HerdCode { get; set; }
        
        public ulong DairyId { get; set; }
    }
}
