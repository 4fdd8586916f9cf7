namespace Dranovex.Mobile.Data.Enums
{
    /// <summary>
    /// National identifiers an animal can be searched by, as the standard item number of their
    /// item. The registration EID is the EID item (5); the others have no standard item here and
    /// take numbers no standard item uses.
    /// </summary>
    public enum NationalItemType
    {
        RegistrationEID = 5,
        StandardRegistrationEID = 9107,
        ReverseRegistrationDeviceID = 9108,
        OfficialVisualTagID = 9109,
        CowReplacementNumber = 9104,
        ProducerTagNumber = 9105,
        SecondaryNumber = 9106
    }
}
