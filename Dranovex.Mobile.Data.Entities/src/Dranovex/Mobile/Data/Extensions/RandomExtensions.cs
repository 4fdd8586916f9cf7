/*
 * Draws a random ulong within an inclusive range from eight random bytes.
 */
using System;

namespace Dranovex.Mobile.Data.Extensions
{
    public static class RandomExtensions
    {
        public static ulong NextULong(this Random random, ulong min, ulong max)
        {
            byte[] buf = new byte[8];
            random.NextBytes(buf);
            ulong longRand = BitConverter.ToUInt64(buf, 0);

            // max - min + 1 is the range size; with min 10 and max 19 the remainder 0..9 shifts to
            // 10..19.
            return (longRand % (max - min + 1)) + min;
        }
    }
}
