/*
 * Company permission flag bits; Read is zero, so it holds when no bit is set.
 */
using System;

namespace Dranovex.Models.Ops
{
    [Flags]
    public enum CompanyAccessLevel : ulong
    {
        // Implicit Access
        Read = 0,

        // Promoted Access
        ProfileManagement = 1ul << 0,
        BillingManagement = 1ul << 1,
        UserManagement = 1ul << 2,
        DairyManagement = 1ul << 3,
        MessageManagement = 1ul << 4,
        DashboardManagement = 1ul << 5,

        /// <summary>
        /// Bits 6 and 7 have no member; these two use bits 8 and 9.
        /// </summary>
        Reporting = 1ul << 8,
        DashboardView = 1ul << 9,

        /// <summary>
        /// All is 831 (0x33F), every promoted bit together.
        /// </summary>
        All =
            ProfileManagement |
            BillingManagement |
            UserManagement |
            DairyManagement |
            MessageManagement |
            DashboardManagement |
            Reporting |
            DashboardView
    }
}
