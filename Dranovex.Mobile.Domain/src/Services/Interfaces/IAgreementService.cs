/*
 * Declares async fetches of the user agreement, privacy policy and terms texts, and one call that
 * submits all three acceptance flags together and reports success.
 */
using System.Threading.Tasks;
using Dranovex.Mobile.Domain.Services.RequestHandler;

namespace Dranovex.Mobile.Domain.Services.Interfaces
{
    public interface IAgreementService : IServiceBase
    {
        Task<string> GetUserAgreementAsync();

        Task<string> GetPrivacyPolicyAsync();

        Task<string> GetTermsAndConditionsAsync();

        Task<bool> AcceptUserAgreementAsync(bool endUserAccepted, bool privacyPolicyAccepted, bool termsAndConditionsAccepted);
    }
}
