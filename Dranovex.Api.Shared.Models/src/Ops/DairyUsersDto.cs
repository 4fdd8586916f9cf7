/*
 * A dairy's id and name with communication details for its users.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyUsersDto
    {
        public ulong DairyId { get; set; }
        public string DairyName { get; set; }
        public List<UserCommunicationDetailsDto> Users { get; set; }
    }
}
