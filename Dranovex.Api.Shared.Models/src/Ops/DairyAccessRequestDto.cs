/*
 * Read view of a dairy access request with the requested role summaries, its status, the user with
 * address and the dairy. It also carries the last update time and the time an email was sent.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Interfaces;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyAccessRequestDto : IUpdateableEntity
    {
        public List<DairyRoleSummaryDto> DairyRoles { get; set; }
        public RequestStatus Status { get; set; }
        public UserProfileWithAddressDto User { get; set; }
        public DairyDto Dairy { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public DateTimeOffset? EmailSentAt { get; set; }
    }
}
