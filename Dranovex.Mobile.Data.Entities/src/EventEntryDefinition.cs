using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Data.Entities
{
    /// <summary>
    /// An event the herd can enter, with the items it asks for and the protocols it can start.
    /// </summary>
    public class EventEntryDefinition
    {
        public int EventCode { get; set; }

        public string EventName { get; set; }

        public StandardEventCode? StandardEventCode { get; set; }

        public string Statement { get; set; }

        public string ExpandedStatement { get; set; }

        public string BackgroundColor { get; set; }

        public string ForegroundColor { get; set; }

        public List<ItemEntryDefinition> Items { get; set; }

        public List<ProtocolDefinition> Protocols { get; set; }
    }

    /// <summary>
    /// A card of cow items the herd shows, by product.
    /// </summary>
    public class CowItemCard
    {
        public ulong Id { get; set; }

        public string Name { get; set; }

        public int[] Items { get; set; }

        public bool Overview { get; set; }

        public bool Details { get; set; }

        public bool Mobile { get; set; }

        public string BackgroundColor { get; set; }

        public string ForegroundColor { get; set; }

        public int LactationGroup { get; set; }
    }

    /// <summary>
    /// A technician of the dairy who can be responsible for events.
    /// </summary>
    public class DairyTechnician
    {
        public ulong Id { get; set; }

        public ulong DairyId { get; set; }

        public ushort TechnicianNumber { get; set; }

        public string Name { get; set; }

        public bool IsEnabled { get; set; }

        public ulong? UserId { get; set; }

        public System.DateTimeOffset CreatedAt { get; set; }

        public System.DateTimeOffset? UpdatedAt { get; set; }

        public Actor Actor { get; set; }
    }
}
