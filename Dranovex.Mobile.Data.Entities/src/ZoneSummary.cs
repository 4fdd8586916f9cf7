/*
 * Gives a short form of a zone: id, name, number, herd code, type and address.
 */
using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Data.Entities
{
    public class ZoneSummary
    {
        public ulong Id { get; set; }

        public string ZoneName { get; set; }

        public int ZoneNumber { get; set; }

        public string HerdCode { get; set; }

        public ZoneType ZoneType { get; set; }

        public Address Address { get; set; }
    }
}
