using Dranovex.Models.Extensions;

namespace Dranovex.Models.Ops
{
    /// <summary>
    /// Dairy role bundles. Each is a flag union, so adding a flag to a base bundle also widens
    /// every bundle built on it.
    /// </summary>
    public class DairyPersona
    {
        /// <summary>
        /// Private building blocks pairing download and upload for each domain.
        /// </summary>
        private static readonly DairyAccessLevel GeneralFileTransfer = DairyAccessLevel.GeneralFileDownload |
                                                                              DairyAccessLevel.GeneralFileUpload;
        
        // give portal file transfer permissions to consultants and supervisors
        private static readonly DairyAccessLevel HerdFileTransfer = DairyAccessLevel.HerdFileDownload | DairyAccessLevel.HerdFileUpload;
        private static readonly DairyAccessLevel FeedFileTransfer = DairyAccessLevel.FeedFileDownload | DairyAccessLevel.FeedFileUpload;
        private static readonly DairyAccessLevel ParlorFileTransfer = DairyAccessLevel.ParlorFileDownload | DairyAccessLevel.ParlorFileUpload;
        /// <summary>
        /// Gets every flag, including ones added to All later.
        /// </summary>
        public static readonly DairyAccessLevel DairyManager = DairyAccessLevel.All;

        /// <summary>
        /// Collaborators get nearly every domain permission, but the bundle is a fixed list, so a
        /// new flag must be added here by hand.
        /// </summary>
        public static readonly DairyAccessLevel DairyCollaborator =
            //  all dashboard + all file management
            DairyAccessLevel.ProfileManagement |
            DairyAccessLevel.BillingManagement |
            DairyAccessLevel.ZoneManagement |
            DairyAccessLevel.IntegrationManagement |
            DairyAccessLevel.DashboardManagement |
            DairyAccessLevel.MessageManagement |
            DairyAccessLevel.FileManagement |
            // dashboards
            DairyAccessLevel.DashboardView |
            // file mgmt
            DairyAccessLevel.GeneralFileDownload |
            DairyAccessLevel.GeneralFileUpload |
            // read access to portals
            DairyAccessLevel.AlertRead |
            // full herd view and protocol operating permissions
            DairyAccessLevel.HerdRead |
            DairyAccessLevel.HerdWrite |
            // alter herd/protocol configuration w/o actually operating protocols
            DairyAccessLevel.HerdProtocolManagement |
            DairyAccessLevel.HerdConfiguration |
            // full herd file transfer
            DairyAccessLevel.HerdFileDownload |
            DairyAccessLevel.HerdFileUpload |
            // full feed view and protocol operating permissions
            DairyAccessLevel.FeedRead |
            DairyAccessLevel.FeedWrite |
            DairyAccessLevel.FeedPenWrite |
            DairyAccessLevel.FeedInventoryWrite |
            // alter feed configuration w/o actually operating protocols
            DairyAccessLevel.FeedConfiguration |
            // full feed file transfer
            DairyAccessLevel.FeedFileDownload |
            DairyAccessLevel.FeedFileUpload |
            // full parlor view and protocol operating permissions
            DairyAccessLevel.ParlorRead |
            DairyAccessLevel.ParlorWrite |
            // alter parlor configuration w/o actually operating protocols
            DairyAccessLevel.ParlorConfiguration |
            // full parlor file transfer
            DairyAccessLevel.ParlorFileDownload |
            DairyAccessLevel.ParlorFileUpload |
            // full weigh comp view and station operating permissions + file management
            DairyAccessLevel.WeighCompRead |
            DairyAccessLevel.WeighCompWrite |
            // partner can get export files and import files
            DairyAccessLevel.PartnerFileExport |
            DairyAccessLevel.PartnerFileImport |
            DairyAccessLevel.ProcessScheduleRead |
            DairyAccessLevel.ProcessScheduleWrite |
            // animal testing management
            DairyAccessLevel.AnimalTestingManagement;

        /// <summary>
        /// Minimum herd role: dashboards plus herd read.
        /// </summary>
        public static readonly DairyAccessLevel HerdViewer =
            // dashboard usage
            DairyAccessLevel.DashboardView |
            DairyAccessLevel.HerdRead;

        /// <summary>
        /// Workers inherit HerdViewer, so changing the viewer also changes the worker and
        /// everything built on it.
        /// </summary>
        public static readonly DairyAccessLevel HerdWorker =
            // herd viewer
            HerdViewer |
            // herd operating permissions
            DairyAccessLevel.HerdWrite |
            // read access to process schedule
            DairyAccessLevel.ProcessScheduleRead;

        /// <summary>
        /// Consultants add configuration and file transfer, but not protocol management.
        /// </summary>
        public static readonly DairyAccessLevel HerdConsultant =
            // herd worker
            HerdWorker |
            // herd config/protocol/dashboards
            DairyAccessLevel.HerdConfiguration |
            // portal file transfers + generic
            HerdFileTransfer | GeneralFileTransfer;

        /// <summary>
        /// Differs from HerdConsultant only by protocol management.
        /// </summary>
        public static readonly DairyAccessLevel VeterinaryConsultant =
            // herd consultant + veterinary crud
            HerdConsultant |
            DairyAccessLevel.HerdProtocolManagement;

        /// <summary>
        /// Built from HerdWorker, not HerdConsultant, so consultant-only additions do not reach
        /// supervisors.
        /// </summary>
        public static readonly DairyAccessLevel HerdSupervisor =
            // herd worker
            HerdWorker |
            // herd config/protocol
            DairyAccessLevel.HerdConfiguration |
            DairyAccessLevel.HerdProtocolManagement |
            // managing dashboards + integrations
            DairyAccessLevel.DashboardManagement | DairyAccessLevel.IntegrationManagement |
            //read & crud access to process schedule
            DairyAccessLevel.ProcessScheduleRead | DairyAccessLevel.ProcessScheduleWrite |
            // portal file transfers + generic
            HerdFileTransfer | GeneralFileTransfer |
            // files
            DairyAccessLevel.PartnerFileImport | DairyAccessLevel.PartnerFileExport |
            // animal testing
            DairyAccessLevel.AnimalTestingManagement;

        /// <summary>
        /// Feed viewing also covers weigh comp read.
        /// </summary>
        public static readonly DairyAccessLevel FeedViewer =
            // dashboard usage
            DairyAccessLevel.DashboardView |
            // see feed data
            DairyAccessLevel.FeedRead |
            DairyAccessLevel.WeighCompRead;

        /// <summary>
        /// Workers inherit FeedViewer and add weigh comp write.
        /// </summary>
        public static readonly DairyAccessLevel FeedWorker =
            // feed viewer
            FeedViewer |
            // operate feed system
            DairyAccessLevel.FeedWrite |
            // operate pen
            DairyAccessLevel.FeedPenWrite |
            // operate inventory 
            DairyAccessLevel.FeedInventoryWrite |
            //weigh comp
            DairyAccessLevel.WeighCompWrite |
            // read access to process schedule
            DairyAccessLevel.ProcessScheduleRead;

        /// <summary>
        /// Consultants add feed configuration and feed plus general file transfer.
        /// </summary>
        public static readonly DairyAccessLevel FeedConsultant =
            // feed worker
            FeedWorker |
            // dairy feed configuration (no protocol management concept for feed)
            DairyAccessLevel.FeedConfiguration |
            // portal file transfers
            FeedFileTransfer | GeneralFileTransfer;

        /// <summary>
        /// Supervisors also manage dashboards, integrations and the process schedule.
        /// </summary>
        public static readonly DairyAccessLevel FeedSupervisor =
            // feed worker
            FeedWorker |
            // dairy feed configuration (no protocol management concept for feed)
            DairyAccessLevel.FeedConfiguration |
            // integration + dashboard management
            DairyAccessLevel.DashboardManagement | DairyAccessLevel.IntegrationManagement |
            // read, write, and update + delete operations on the process schedule
            DairyAccessLevel.ProcessScheduleRead | DairyAccessLevel.ProcessScheduleWrite |
            // portal file transfers
            FeedFileTransfer | GeneralFileTransfer;

        /// <summary>
        /// Minimum parlor role: dashboards plus parlor read.
        /// </summary>
        public static readonly DairyAccessLevel ParlorViewer =
            // dashboard usage
            DairyAccessLevel.DashboardView |
            // full parlor view permissions
            DairyAccessLevel.ParlorRead;

        /// <summary>
        /// Workers inherit ParlorViewer.
        /// </summary>
        public static readonly DairyAccessLevel ParlorWorker =
            // parlor viewer
            ParlorViewer |
            // operate parlor
            DairyAccessLevel.ParlorWrite |
            DairyAccessLevel.ProcessScheduleRead;

        /// <summary>
        /// Consultants add parlor configuration and file transfer.
        /// </summary>
        public static readonly DairyAccessLevel ParlorConsultant =
            // parlor worker
            ParlorWorker |
            // dairy parlor configuration (no protocol management concept for parlor)
            DairyAccessLevel.ParlorConfiguration |
            // portal file transfers
            ParlorFileTransfer | GeneralFileTransfer;

        /// <summary>
        /// Supervisors also manage dashboards, integrations and the process schedule.
        /// </summary>
        public static readonly DairyAccessLevel ParlorSupervisor =
            // parlor worker
            ParlorWorker |
            // dairy parlor configuration (no protocol management concept for parlor)
            DairyAccessLevel.ParlorConfiguration |
            // integration + dashboard management
            DairyAccessLevel.DashboardManagement | DairyAccessLevel.IntegrationManagement |
            // read, write, and update + delete operations on the process schedule
            DairyAccessLevel.ProcessScheduleRead | DairyAccessLevel.ProcessScheduleWrite |
            // portal file transfers
            ParlorFileTransfer | GeneralFileTransfer;

        // persona for office staff who need to import / export fcdata
        // and in some cases, configure feed operations (e.g. if the consultant is on vacation)
        public static readonly DairyAccessLevel OfficeStaff = HerdWorker | FeedWorker | ParlorWorker |
                                                                 DairyAccessLevel.PartnerFileImport |
                                                                 DairyAccessLevel.PartnerFileExport |
                                                                 DairyAccessLevel.FeedConfiguration;

        // DairyComp Integration Client
        public static readonly DairyAccessLevel DairyCompIntegrationClient =
            // herd: read, write, protocol, config
            DairyAccessLevel.HerdRead | DairyAccessLevel.HerdWrite | DairyAccessLevel.HerdProtocolManagement |
            DairyAccessLevel.HerdConfiguration |
            // read access to process schedule
            DairyAccessLevel.ProcessScheduleRead |
            // portal file transfers
            HerdFileTransfer;

        // FeedWatch (Formerly CowView) Integration Client
        public static readonly DairyAccessLevel FeedWatchIntegrationClient =
            // all actions on feed
            DairyAccessLevel.FeedRead | DairyAccessLevel.FeedWrite | DairyAccessLevel.FeedPenWrite |
            DairyAccessLevel.FeedInventoryWrite | DairyAccessLevel.FeedConfiguration |
            // portal file transfers
            FeedFileTransfer | DairyAccessLevel.ProcessScheduleRead;

        // ParlorComp Integration Client
        public static readonly DairyAccessLevel ParlorCompIntegrationClient =
            // all actions on parlor
            DairyAccessLevel.ParlorRead | DairyAccessLevel.ParlorWrite | DairyAccessLevel.ParlorConfiguration |
            // portal file transfers
            ParlorFileTransfer | DairyAccessLevel.ProcessScheduleRead;

        // Field technician persona (ex: fieldtech from AI company)
        public static readonly DairyAccessLevel FieldTechnician =
            // herd read access + partner file transfer
            DairyAccessLevel.HerdRead | DairyAccessLevel.PartnerFileExport | DairyAccessLevel.PartnerFileImport;
    }
}
