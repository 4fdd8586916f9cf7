/*
 * Zone permission bits grouped by domain: herd at bits 12-13, feed 18-20, parlor 26-27; Read is
 * zero.
 */
using System;

namespace Dranovex.Models.Ops
{
    [Flags]
    public enum ZoneAccessLevel : ulong
    {
        Read = 0,

        HerdRead = 1ul << 12,
        HerdWrite = 1ul << 13,

        FeedRead = 1ul << 18,
        FeedWrite = 1ul << 19,
        FeedPenWrite = 1ul << 20,

        ParlorRead = 1ul << 26,
        ParlorWrite = 1ul << 27,

        /// <summary>
        /// All combines every named bit.
        /// </summary>
        All = HerdRead | HerdWrite |
            FeedRead | FeedWrite | FeedPenWrite |
            ParlorRead | ParlorWrite
    }
}
