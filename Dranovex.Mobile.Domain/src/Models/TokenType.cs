/*
 * Session token kinds; NotSet is fixed at 99, and the rest run from 0 to 4.
 */
namespace Dranovex.Mobile.Domain.Models
{
    public enum TokenType
    {
        Login,
        LoginImpersonation,
        ZoneIntegration,
        AdminLogin,
        AgreementPending,
        NotSet = 99
    }
}
