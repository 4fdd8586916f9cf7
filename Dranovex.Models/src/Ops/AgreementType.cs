/*
 * Kinds of agreement, numbered from zero with EndUserServiceAgreement first.
 */
namespace Dranovex.Models.Ops
{
    public enum AgreementType
    {
        EndUserServiceAgreement = 0,
        PrivacyPolicy = 1,
        TermsOfService = 2,
        EndUserLicenseAgreement = 3
    }
}
