/*
 * Flag set of animal groups to sync, one bit per group.
 */
using System;

namespace Dranovex.Models.Parlor
{
    [Flags]
    public enum ParlorAnimalsToSync
    {
        None = 0,
        Milking = 1,
        Dry = 2,
        Heifer = 4
    }
}
