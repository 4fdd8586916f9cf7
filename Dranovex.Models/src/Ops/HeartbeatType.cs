/*
 * Heartbeat sources; values match ZoneIntegrationType, which adds CowVantageAutomated at 150;
 * value 4 has no member.
 */
namespace Dranovex.Models.Ops
{
    public enum HeartbeatType
    {
        Undefined = 0,

        DairyComp305 = 1,

        FeedWatch = 2,

        ParlorComp = 3,

        WeighComp = 5,

        Taurus = 100,
        Gea = 110,
        Delaval = 120,
        Boumatic = 130,
        Afi = 140
    }
}
