/*
 * Per-dairy rights are packed as single bits in a 64-bit flags value, grouped into general, herd,
 * feed, parlor, weigh, partner file, process schedule and animal testing rights. All combines
 * every group bit from 0 to 42. The dairy-level bits 43 to 45 sit above that and outside All.
 */
namespace Dranovex.Models.Ops
{
    using System;

    /// <summary>
    /// Read is 0, so every value implies Read; the granted rights come from bits 0 to 42.
    /// </summary>
    [Flags]
    public enum DairyAccessLevel : ulong
    {
        // Implicit Access
        Read = 0, 

        // General Access
        ProfileManagement = 1ul << 0,
        BillingManagement = 1ul << 1,
        ZoneManagement = 1ul << 2,
        UserManagement = 1ul << 3,
        IntegrationManagement = 1ul << 4,
        DashboardManagement = 1ul << 5,
        MessageManagement = 1ul << 6,
        /// <summary>
        /// Rights combine by OR, so ProfileManagement with FileManagement gives 1 + 128 = 129;
        /// HasFlag(Read) is true for any value because Read is 0.
        /// </summary>
        FileManagement = 1ul << 7,
        DashboardView = 1ul << 8,
        GeneralFileDownload = 1ul << 9,
        GeneralFileUpload = 1ul << 10,
        
        // Herd Access
        AlertRead = 1ul << 11,
        HerdRead = 1ul << 12,
        HerdWrite = 1ul << 13,
        HerdProtocolManagement = 1ul << 14,
        HerdConfiguration = 1ul << 15,
        HerdFileDownload = 1ul << 16,
        HerdFileUpload = 1ul << 17,

        // Feed Access
        FeedRead = 1ul << 18,
        FeedWrite = 1ul << 19,
        FeedPenWrite = 1ul << 20,
        FeedInventoryWrite = 1ul << 21,
        FeedConfiguration = 1ul << 22,
        FeedFileDownload = 1ul << 23,
        /// <summary>
        /// FeedFileUpload at bit 24 ends the feed group; bit 25 is unassigned, so the parlor group
        /// starts at bit 26.
        /// </summary>
        FeedFileUpload = 1ul << 24,
        
        // Parlor Access
        ParlorRead = 1ul << 26,
        ParlorWrite = 1ul << 27,
        ParlorConfiguration = 1ul << 28,
        ParlorFileDownload = 1ul << 29,
        /// <summary>
        /// ParlorFileUpload at bit 30 ends the parlor group; bit 31 is unassigned, and
        /// WeighCompRead at bit 32 is the first value that cannot fit in a 32-bit enum, hence the
        /// ulong base.
        /// </summary>
        ParlorFileUpload = 1ul << 30,

        // Weigh Comp Access
        WeighCompRead = 1ul << 32,
        WeighCompWrite = 1ul << 33,


        /// <summary>
        /// Bits 34, 35, 38 and 39 are unassigned.
        /// </summary>
        PartnerFileExport = 1ul << 36,
        PartnerFileImport = 1ul << 37,

        ProcessScheduleRead = 1ul << 40,
        ProcessScheduleWrite = 1ul << 41,

        /// <summary>
        /// AnimalTestingManagement at bit 42 is the highest bit that All includes.
        /// </summary>
        AnimalTestingManagement = 1ul << 42,

        // Panels
        All =
            ProfileManagement |
            BillingManagement |
            ZoneManagement |
            UserManagement |
            IntegrationManagement |
            DashboardManagement |
            MessageManagement |
            FileManagement |
            DashboardView |
            GeneralFileDownload |
            GeneralFileUpload |

            AlertRead |
            HerdRead |
            HerdWrite |
            HerdProtocolManagement |
            HerdConfiguration |
            HerdFileDownload |
            HerdFileUpload |

            FeedRead |
            FeedWrite |
            FeedPenWrite |
            FeedInventoryWrite |
            FeedConfiguration |
            FeedFileDownload |
            FeedFileUpload |

            // Parlor panel
            ParlorRead |
            ParlorWrite |
            ParlorConfiguration |
            ParlorFileDownload | 
            ParlorFileUpload |
            // Weigh Comp panel
            WeighCompRead |
            WeighCompWrite |

            PartnerFileExport |
            PartnerFileImport |

            ProcessScheduleRead |
            ProcessScheduleWrite |

            AnimalTestingManagement,
        /// <summary>
        /// AccessDairy, ManageDairy and Edit are not part of All, so a value equal to All grants
        /// none of them unless they are ORed in.
        /// </summary>
        AccessDairy = 1ul << 43,
        ManageDairy = 1ul << 44,
        Edit = 1ul << 45
    }
}
