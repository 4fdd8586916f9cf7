/*
 * Wraps the technician endpoints of one dairy: list, create, update and delete each build a path
 * under dairies/{dairyId}/technicians and pass it straight to the REST client, keeping no state
 * beyond that client.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Client.Clients
{
    public class DairyTechniciansClient : IDairyTechniciansClient
    {
        private readonly IRestClient _restClient;

        public DairyTechniciansClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<CollectionDto<DairyTechnicianDto>>> GetAsync(ulong dairyId)
        {
            // The route is written out in each method rather than held in a constant, so a path
            // change must be made in all four places.
            return await _restClient.GetAsync<CollectionDto<DairyTechnicianDto>>($"dairies/{dairyId}/technicians");
        }

        public async Task<RestResult<DairyTechnicianDto>> CreateAsync(ulong dairyId, DairyTechnicianUpsertDto technician)
        {
            return await _restClient.PostAsync<DairyTechnicianDto>($"dairies/{dairyId}/technicians", technician);
        }

        public async Task<RestResult<DairyTechnicianDto>> UpdateAsync(ulong dairyId, ulong technicianId, DairyTechnicianUpsertDto technician)
        {
            return await _restClient.PutAsync<DairyTechnicianDto>($"dairies/{dairyId}/technicians/{technicianId}", technician);
        }

        public async Task<RestResult<bool>> DeleteAsync(ulong dairyId, ulong technicianId)
        {
            // Only delete passes its result through ToBooleanRestResult, while create and update
            // hand back the server's technician DTO as is.
            return (await _restClient.DeleteAsync<bool>($"dairies/{dairyId}/technicians/{technicianId}")).ToBooleanRestResult();
        }
    }
}
