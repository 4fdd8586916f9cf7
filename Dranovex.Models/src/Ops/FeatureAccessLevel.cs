/*
 * Flag enum for feature access holding only Read, the zero value.
 */
using System;

namespace Dranovex.Models.Ops
{
    [Flags]
    public enum FeatureAccessLevel : ulong
    {
        // Implicit Access
        Read = 0
    }
}
