namespace Dranovex.Mobile.Application.ViewModels
{
    /// <summary>
    /// Entries of the more menu.
    /// </summary>
    public enum MoreMenuOption
    {
        RefreshHerd,
        UpdateChanges,
        SwitchToAnotherHerd,
        DeleteHerd,
        RFID,
        RFIDConnections
    }
}
