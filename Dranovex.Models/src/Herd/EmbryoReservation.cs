/*
 * Pairs a recipient id with an embryo id, both stored as unsigned 64-bit numbers.
 */
namespace Dranovex.Models.Herd
{
    public class EmbryoReservation
    {
        public ulong RecipientId { get; set; }
        public ulong EmbryoId { get; set; }
    }
}
