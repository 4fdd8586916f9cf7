/*
 * Holds one string key constant, whose value matches its name.
 */
namespace Dranovex.Mobile.Domain.EventRules.Helpers
{
    public class CalfvacKeys
    {
        public const string MTagAlreadyInUse = "MTagAlreadyInUse";
    }
}
