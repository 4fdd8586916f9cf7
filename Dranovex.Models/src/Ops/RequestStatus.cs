/*
 * Invite and access request states, all numbered explicitly.
 */
namespace Dranovex.Models.Ops
{
    public enum RequestStatus
    {
        Invited = 0,
        Requested = 1,
        InviteDeclined = 2,
        AccessRequestDeclined = 3,
        InviteAccepted = 4,
        AccessRequestApproved = 5,
        AccessRequestCanceled = 6,
        InviteCanceled = 7,

        Connected = 99,
        NotConnected = 100,
        /// <summary>
        /// Sent is 8, next after InviteCanceled, though it is listed last.
        /// </summary>
        Sent = 8
    }
}
