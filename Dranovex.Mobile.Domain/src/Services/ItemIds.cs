namespace Dranovex.Mobile.Domain.Services
{
    /// <summary>
    /// Item numbers that batch entry reads from an entry or a cow: the cow's id and pen, the three
    /// calf items of a fresh event, and the prescription, sire id and protocol items.
    /// </summary>
    public enum ItemIds
    {
        CowNumber = 67,
        ExistingNumber = 68,
        OriginalNumber = 69,
        Pen = 2,
        PdRx = 9201,
        FertilityRx = 9202,
        IdFemale = 9203,
        IdMale = 9204,
        Protocol = 9205
    }
}
