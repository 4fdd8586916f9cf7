/*
 * Dairy summary extended with access request status and email time, whether a feature connects it,
 * its product type and an optional billing product type.
 */
using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class MyDairySummaryDto : DairySummaryDto
    {
        public RequestStatus AccessStatus { get; set; }

        public DateTimeOffset? AccessRequestEmailSentAt { get; set; }

        public bool IsConnectedByFeature { get; set; }

        public DairyProductType ProductType { get; set; }

        public BillingProductType? BillingProductType { get; set; }
    }
}
