/*
 * Identifies a piece of equipment by id, number, name and type, with its communication flag,
 * leaving out weights and timestamps.
 */
using Dranovex.Models.Feed;

namespace Dranovex.Api.Shared.Models.Feed
{
    public class EquipmentIdentificationDto
    {
        public ulong Id { get; set; }

        public int Number { get; set; }

        public string Name { get; set; }

        public EquipmentType EquipmentType { get; set; }

        public bool IsCommunicationEnabled { get; set; }
    }
}
