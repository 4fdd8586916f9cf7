/*
 * Routes validation by standard event code. A static dictionary, filled once by the static
 * constructor, maps each code to a rule-check instance, and Validate looks the code up and
 * delegates to that instance. Codes with no entry fall through to NullEventRuleCheck, so callers
 * always get a result and never an exception for an unknown code.
 */
using System.Collections.Generic;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Domain.EventRules
{
    public class EventRuleCheckContext
    {
        /// <summary>
        /// One instance per code is reused for every call, so any instance fields in a check, such
        /// as those in DryEventRuleCheck and FreshEventRuleCheck, persist between validations.
        /// </summary>
        private static readonly Dictionary<StandardEventCode, EventRuleCheck> _eventRuleChecks = new Dictionary<StandardEventCode, EventRuleCheck>();

        static EventRuleCheckContext()
        {
            // Dictionary.Add throws on a duplicate key, so registering a code twice would make the
            // static constructor fail. BRED and TXFXR each get their own BredEventRuleCheck.
            _eventRuleChecks.Add(StandardEventCode.BRED, new BredEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.TXFXR, new BredEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.MOVE, new MoveEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.HEAT, new HeatEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.OPEN, new OpenEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.PREG, new PregEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.SOLD, new SoldEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.XID, new XidEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.DIED, new DiedEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.FRESH, new FreshEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.PREV, new PrevEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.DRY, new DryEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.ABORT, new AbortEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.DNB, new DnbEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.CHCK, new CheckEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.OK, new OkEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.RechkOk, new RechkEventRuleCheck());
            _eventRuleChecks.Add(StandardEventCode.CALFVAC, new CalfvacEventRuleCheck());
        }

        public static EventChangeResult Validate(StandardEventCode eventCode, Cow cow, IEventRuleParams ruleParams)
        {
            EventRuleCheck eventRuleCheck = null;
            if (_eventRuleChecks.TryGetValue(eventCode, out eventRuleCheck))
                return eventRuleCheck.Validate(cow, ruleParams);

            // The fallback ignores both arguments and returns an empty result with a null id.
            return new NullEventRuleCheck().Validate(cow, null);
        }
    }
}
