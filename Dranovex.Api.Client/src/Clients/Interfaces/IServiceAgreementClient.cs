/*
 * Refit contract that fetches legal texts as HTML strings and records a user's acceptance of them.
 * Each fetch picks its text by a ClientType that defaults to Web and is sent in the query string.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Auth;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IServiceAgreementClient
    {
        /// <summary>
        /// Only this call requests HTML through an Accept header, while the other fetches set a
        /// Content-Type of text/html.
        /// </summary>
        [Headers("Accept: text/html")]
        [Get("/serviceagreement/userAgreement")]
        Task<RestResult<string>> GetUserAgreementAsHtmlAsync(ClientType clientType = ClientType.Web);

        [Headers("Content-Type: text/html")]
        [Get("/serviceagreement/privacy")]
        Task<RestResult<string>> GetPrivacyPolicyAsHtmlAsync(ClientType clientType = ClientType.Web);

        [Headers("Content-Type: text/html")]
        [Get("/serviceagreement/userDataRelease")]
        Task<RestResult<string>> GetUserDataReleaseAgreementAsHtmlAsync(ClientType clientType = ClientType.Web);

        [Headers("Content-Type: text/html")]
        [Get("/serviceagreement/termsandconditions")]
        Task<RestResult<string>> GetTermsAndConditionsAsHtmlAsync(ClientType clientType = ClientType.Web);

        [Headers("Content-Type: text/html")]
        [Get("/serviceagreement/eula")]
        Task<RestResult<string>> GetEulaAsHtmlAsync(ClientType clientType = ClientType.Web);

        /// <summary>
        /// Accepting returns a LoginTokenDto, so the caller gets a login token back from this POST.
        /// </summary>
        [Post("/serviceagreement")]
        Task<RestResult<LoginTokenDto>> AcceptUserAgreementAsync(AgreementAcceptanceDto acceptanceDto);
    }
}
