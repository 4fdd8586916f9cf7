/*
 * Protocol enrollment filter by session date and a list of dairy cow IDs.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Models.Query
{
    public class ProtocolEnrollmentConditions
    {
        public DateTimeOffset? SessionDate { get; set; }
        public List<ulong> DairyCowIds { get; set; }
    }
}
