/*
 * Refit contract for a dairy's technicians: list, create, update by technicianId, and delete.
 * Create and update send the same upsert DTO as a JSON body and return the resulting technician
 * DTO. Delete returns only a bool result.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IDairyTechniciansClient
    {
        [Get("/dairies/{dairyId}/technicians")]
        Task<RestResult<CollectionDto<DairyTechnicianDto>>> GetAsync(ulong dairyId);

        [Post("/dairies/{dairyId}/technicians")]
        Task<RestResult<DairyTechnicianDto>> CreateAsync(ulong dairyId, [Body] DairyTechnicianUpsertDto technician);

        [Put("/dairies/{dairyId}/technicians/{technicianId}")]
        Task<RestResult<DairyTechnicianDto>> UpdateAsync(ulong dairyId, ulong technicianId, [Body] DairyTechnicianUpsertDto technician);

        [Delete("/dairies/{dairyId}/technicians/{technicianId}")]
        Task<RestResult<bool>> DeleteAsync(ulong dairyId, ulong technicianId);
    }
}
