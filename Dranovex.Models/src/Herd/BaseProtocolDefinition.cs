using Dranovex.Models.Ops;

namespace Dranovex.Models.Herd
{
    /// <summary>
    /// This is the protocol definition that the dairy's Trial Protocols.yml file deserializes into.
    /// </summary>
    public abstract class BaseProtocolDefinition
    {
        /// <summary>
        /// Null when the protocol records no standard event.
        /// </summary>
        public StandardEventCode? StandardEventCode { get; set; }
        public string RemarkTemplate { get; set; }
        public bool Prompt { get; set; }
        /// <summary>
        /// Null means the cow is not moved to another pen.
        /// </summary>
        public int? DestinationPen { get; set; }
        /// <summary>
        /// Withdrawal periods for milk and beef, counted in days.
        /// </summary>
        public int MilkWithdrawalDays { get; set; }
        public int BeefWithdrawalDays { get; set; }
        /// <summary>
        /// Approx Number of days and hours
        /// </summary>
        public int DurationInDays { get; set; }
        /// <summary>
        /// The number of days until the recheck.
        /// </summary>
        public int RecheckDays { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsAdultProtocol { get; set; }
        public bool IsHeiferProtocol { get; set; }
        public ProtocolPenType PenType { get; set; }
        public ProtocolType ProtocolType { get; set; }
        /// <summary>
        /// Event codes tha automatically disenroll a cow
        /// </summary>
        public int[] DisenrollingEvents { get; set; }
    }
}
