/*
 * Names the more-menu choices as an enum numbered in declaration order, so RefreshHerd is zero and
 * Support is eleven.
 */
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
        RFIDConnections,
        SyncHerd,
        Info,
        Settings,
        LoginDetails,
        How_To_Use_The_App,
        Support
    }
}
