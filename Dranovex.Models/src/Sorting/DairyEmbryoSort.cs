namespace Dranovex.Models.Sorting
{
    /// <summary>
    /// Implicit values start at TransferDate = 0. Inserting a member before Donor shifts its
    /// number.
    /// </summary>
    public enum DairyEmbryoSort
    {
        TransferDate,
        Recipient,
        Sire,
        ///<summary>If Donor not availble then Sire</summary>
        Donor,
        EmbryoAge,
        BreedingDate,
        FrozenDate,
        Date
    }
}
