namespace Dranovex.Models.Herd
{
    /// <summary>
    /// Values are sparse source numbers, so anything not listed here falls outside the enum.
    /// </summary>
    public enum TestDaySource
    {
        // See JSON Import in 6.2.1.5 of House Rules
        Generic = 0,

        CanWestDHI = 14,
        HolsteinUK = 33,
        CzechRepublic = 35,
        Poland = 36,
        Hungary = 37,
        Japan = 40
    }
}
