/*
 * Manages outgoing integrations for admins. It reads integration parameters and connected dairies
 * by integration id, searches all integrations, and creates, reads, updates, deletes and undeletes
 * integrations that belong to a company. Company-scoped calls build
 * admin/companies/{companyId}/outgoingIntegrations, adding an integration id where needed, while
 * the id-only calls use the bare outgoingIntegrations prefix. Update, delete and undelete read the
 * response as a string and convert it to RestResult<bool>; the other calls return the rest
 * client's typed result directly.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Admin
{
    public class OutgoingIntegrationsClient : IOutgoingIntegrationsClient
    {
        private const string BaseOutgoingIntegrationsUri = "outgoingIntegrations";
        /// <summary>
        /// Every use appends /{companyId}/ and then the outgoingIntegrations segment.
        /// </summary>
        private const string AdminCompaniesOutgoingIntegrationsUri = "admin/companies";

        private readonly IRestClient _restClient;

        public OutgoingIntegrationsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<OutgoingIntegrationParametersDto>> GetOutgoingIntegrationParamsByIdAsync(
            ulong outgoingIntegrationId)
        {
            // The outgoingIntegrations segment is written literally rather than through
            // BaseOutgoingIntegrationsUri, so renaming the constant leaves this route unchanged;
            // e.g. id 12 gives outgoingIntegrations/12/params.
            return await _restClient.GetAsync<OutgoingIntegrationParametersDto>($"outgoingIntegrations/{outgoingIntegrationId}/params");
        }

        /// <summary>
        /// e.g. find "a&amp;b" with the default includeDeleted yields
        /// outgoingIntegrations?find=a%26b&amp;includeDeleted=False, since a bool interpolates as
        /// False or True.
        /// </summary>
        public async Task<RestResult<CollectionDto<OutgoingIntegrationDto>>> GetAllOutgoingIntegrationsAsync(
            string find = null,
            bool includeDeleted = false)
        {

            // A null find becomes an empty find parameter; find is escaped, so an ampersand or
            // hash in it stays part of the value.
            return await _restClient.GetAsync<CollectionDto<OutgoingIntegrationDto>>(
                $"{BaseOutgoingIntegrationsUri}?find={System.Uri.EscapeDataString(find ?? string.Empty)}&includeDeleted={includeDeleted}");
        }

        public async Task<RestResult<OutgoingIntegrationDto>> GetOutgoingIntegrationAsync(
            ulong companyId,
            ulong outgoingIntegrationId)
        {

            return await _restClient.GetAsync<OutgoingIntegrationDto>(
                $"{AdminCompaniesOutgoingIntegrationsUri}/{companyId}/{BaseOutgoingIntegrationsUri}/{outgoingIntegrationId}");
        }

        public async Task<RestResult<CollectionDto<OutgoingIntegrationDto>>> GetAllCompanyOutgoingIntegrationsAsync(
            ulong companyId
            )
        {
            // The list route ends with a trailing slash, which create shares; e.g. company 3 gives
            // admin/companies/3/outgoingIntegrations/.
            return await _restClient.GetAsync<CollectionDto<OutgoingIntegrationDto>>(
                $"{AdminCompaniesOutgoingIntegrationsUri}/{companyId}/{BaseOutgoingIntegrationsUri}/");
        }

        public async Task<RestResult<OutgoingIntegrationDto>> CreateOutgoingIntegrationAsync(
            ulong companyId,
            OutgoingIntegrationUpsertDto outgoingIntegrationDto)
        {
            return await _restClient.PostAsync<OutgoingIntegrationDto>(
                $"{AdminCompaniesOutgoingIntegrationsUri}/{companyId}/{BaseOutgoingIntegrationsUri}/",
                outgoingIntegrationDto);
        }

        public async Task<RestResult<bool>> UpdateOutgoingIntegrationAsync(ulong companyId, ulong outgoingIntegrationId,
            OutgoingIntegrationUpsertDto outgoingIntegrationDto)
        {
            // The update response is read as a string, and only its conversion to RestResult<bool>
            // reaches the caller.
            return (await _restClient.PutAsync<string>(
                    $"{AdminCompaniesOutgoingIntegrationsUri}/{companyId}/{BaseOutgoingIntegrationsUri}/{outgoingIntegrationId}",
                    outgoingIntegrationDto))
                .ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> DeleteOutgoingIntegrationAsync(
            ulong companyId,
            ulong outgoingIntegrationId)
        {
            return (await _restClient.DeleteAsync<string>(
                    $"{AdminCompaniesOutgoingIntegrationsUri}/{companyId}/{BaseOutgoingIntegrationsUri}/{outgoingIntegrationId}"))
                .ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> UndeleteOutgoingIntegrationAsync(
            ulong companyId,
            ulong outgoingIntegrationId)
        {
            // Undelete is a POST with a null body to the /undelete route under the integration.
            return (await _restClient.PostAsync<string>(
                    $"{AdminCompaniesOutgoingIntegrationsUri}/{companyId}/{BaseOutgoingIntegrationsUri}/{outgoingIntegrationId}/undelete", null))
                .ToBooleanRestResult();
        }

        public async Task<RestResult<CollectionDto<DairyDto>>> GetConnectedDairiesAsync(
            ulong outgoingIntegrationId)
        {
            // Uses the id-only prefix, so listing the dairies connected to an integration needs no
            // company id.
            return await _restClient.GetAsync<CollectionDto<DairyDto>>(
                $"{BaseOutgoingIntegrationsUri}/{outgoingIntegrationId}/dairies");
        }
    }
}
