using System.Collections.Generic;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class EventRuleCheckContext
    {
        /// <summary>
        /// One shared instance per event code, so checks that keep state in fields share it across
        /// all callers.
        /// </summary>
        private static readonly Dictionary<StandardEventCode, EventRuleCheck> _eventRuleChecks = new Dictionary<StandardEventCode, EventRuleCheck>();

        static EventRuleCheckContext()
        {
            _eventRuleChecks.Add(StandardEventCode.Bred, new BredEventRuleCheck());
            // TXFXR reuses the same rules as Bred through its own instance.
            _eventRuleChecks.Add(StandardEventCode.TXFXR, new BredEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.Move, new MoveEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.Heat, new HeatEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.Open, new OpenEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.Preg, new PregEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.Sold, new SoldEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.Xid, new XidEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.Died, new DiedEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.Fresh, new FreshEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.Prev, new PrevEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.Dry, new DryEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.Abort, new AbortEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.Dnb, new DnbEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.Check, new CheckEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.Ok, new OkEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.RechkOk, new RechkEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.Calfvac, new CalfvacEventRuleCheck());
        }

        /// <summary>
        /// Picks the check registered for the event code.
        /// </summary>
        public static EventChangeResult Validate(StandardEventCode eventCode, Cow cow, IEventRuleParams ruleParams)
        {
            EventRuleCheck eventRuleCheck = null;
            if (_eventRuleChecks.TryGetValue(eventCode, out eventRuleCheck))
                return eventRuleCheck.Validate(cow, ruleParams);

            // An event code with no registered check gets an empty result with no errors or
            // warnings, and the parameters are not passed on.
            return new NullEventRuleCheck().Validate(cow, null);
        }
    }
}
