/*
 * Protocol plan filters: a set of protocol types, an optional status, a current date and a
 * current-lactation flag.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Ops;

namespace Dranovex.Models.Query
{
    public class ProtocolPlanQueryConditions
    {
        /// <summary>
        /// Because this is a HashSet, adding the same type twice keeps only one entry; it starts
        /// out empty.
        /// </summary>
        public HashSet<ProtocolType> ProtocolTypes { get; set; } = new HashSet<ProtocolType>();
        public ProtocolStatus? ProtocolStatus { get; set; }
        public DateTimeOffset? CurrentDate { get; set; }
        public bool CurrentLactation { get; set; }
    }
}
