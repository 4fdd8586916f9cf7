/*
 * Pairs a recipient cow id with an embryo id for a reservation.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class EmbryoReservationDto
    {
        public ulong RecipientId { get; set; }
        public ulong EmbryoId { get; set; }
    }
}
