/*
 * Renewal kinds marked Flags; Perpetual is zero, meaning no Subscription bit.
 */
using System;

namespace Dranovex.Models.Ops
{
    [Flags]
    public enum RenewalType
    {
        Perpetual = 0,
        Subscription = 1
    }
}
