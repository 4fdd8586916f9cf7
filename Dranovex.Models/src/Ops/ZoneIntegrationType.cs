/*
 * Zone integration kinds; values match HeartbeatType, plus CowVantageAutomated at 150, and 4 has
 * no member.
 */
namespace Dranovex.Models.Ops
{
    public enum ZoneIntegrationType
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
        Afi = 140,
        CowVantageAutomated = 150
    }
}
