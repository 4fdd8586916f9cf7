using System.Collections.Generic;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Protocol template plus its type, tasks, tags, disenrolling events and enrollment rules.
    /// </summary>
    public class ProtocolTemplateDto : BaseProtocolTemplate
    {
        public ProtocolType ProtocolType { get; set; }

        /// <summary>
        /// Sync variant; it applies together with ProtocolType.
        /// </summary>
        public OvSynchType OvSynchType { get; set; }

        public IList<string> Tags { get; set; }

        /// <summary>
        /// Steps the protocol schedules once a cow is enrolled.
        /// </summary>
        public IList<ProtocolDetailsDefinitionDto> Tasks { get; set; }

        /// <summary>
        /// One or more event codes which will disenroll a HerdCow from an enrolled protocol
        /// </summary>
        public List<StandardEventCode> DisenrollingEvents { get; set; }

        /// <summary>
        /// A condition evaluation payload reporting on constraints met to enroll this protocol.
        /// For multiple visits, the temporal query can be evaluated as an termination cue for a HerdCowProtocol enrollment.
        /// </summary>
        public List<ProtocolTemplateConstraint> Constraints { get; set; }

        /// <summary>
        /// One or more event codes in addition to the required general protocol code of '301' which are used to disenroll/terminate
        /// a HerdCowProtocol enrollment when enrolling a new protocol in an exclusion set. We call these
        /// "Secondary" event codes' as the usability is not included in a BaseProtocolTemplate, but in the general context of
        /// a total protocolling standard.
        /// </summary>
        public List<StandardEventCode> SecondaryEventCodes { get; set; }
    }
}
