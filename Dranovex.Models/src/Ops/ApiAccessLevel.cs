/*
 * API access flag bits; BasicAccess is zero, meaning no extra bits.
 */
using System;

namespace Dranovex.Models.Ops
{
    [Flags]
    public enum ApiAccessLevel : ulong
    {
        BasicAccess = 0,
        BulkDataAccess = 1ul << 0,
        AdvancedPartnerDataAccess = 1ul << 1
    }
}
