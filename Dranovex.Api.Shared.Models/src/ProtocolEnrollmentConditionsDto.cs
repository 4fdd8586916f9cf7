/*
 * Protocol enrollment conditions: an optional session date and a list of dairy cow ids.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models
{
    public class ProtocolEnrollmentConditionsDto
    {
        public DateTimeOffset? SessionDate { get; set; }
        public List<ulong> DairyCowIds { get; set; }
    }
}
