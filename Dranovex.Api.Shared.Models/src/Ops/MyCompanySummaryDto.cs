/*
 * Company summary extended with an access request status and the nullable time an access request
 * email was sent.
 */
using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class MyCompanySummaryDto : CompanySummaryDto
    {
        public RequestStatus AccessStatus { get; set; }

        public DateTimeOffset? AccessRequestEmailSentAt { get; set; }
    }
}
