/*
 * Declares a Refit HTTP client for a dairy's genetics herd export, with one route per method;
 * dairyId and geneticPlanId fill the matching path placeholders, and featureKey, which has no
 * placeholder, is sent as a query value.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IGeneticsHerdExportClient
    {
        /// <summary>
        /// The route has a literal "planId" segment before the plan id value, and the call returns
        /// only a bool.
        /// </summary>
        [Post("/dairies/{dairyId}/genetics-herd-export/planId/{geneticPlanId}")]
        Task<RestResult<bool>> ExportDairyCowsForGeneticsAsync(string featureKey, ulong dairyId, ulong geneticPlanId);

        [Get("/dairies/{dairyId}/genetics-herd-export")]
        Task<RestResult<GeneticsDairyExportDto>> GetDairySummaryForGeneticsAsync(string featureKey, ulong dairyId);

        [Get("/dairies/{dairyId}/genetics-herd-export/missing-parents")]
        Task<RestResult<MissingParentageDto>> GetMissingParentageAsync(string featureKey, ulong dairyId);

        /// <summary>
        /// This call and the stillbirth call below are the only two that take no featureKey.
        /// </summary>
        [Post("/dairies/{dairyId}/genetics-herd-export/groups/mature-equivalent-milk")]
        Task<RestResult<IList<DairyCowsGroupMatureEquivalentMilkDto>>> GetDairyCowGroupsMatureEquivalentMilkAsync(
            ulong dairyId, IList<DairyCowsGroupDto> dairyCowsGroupDtos);

        /// <summary>
        /// This call has no dairyId parameter, so its path has no dairy segment.
        /// </summary>
        [Post("/genetics-herd-export/groups/stillbirth-percentage")]
        Task<RestResult<IList<DairyCowsGroupStillbirthPercentageDto>>> GetStillBirthPercentagesGroupsAsync(
            [Body] IList<DairyCowsGroupDto> dairyCowsGroupsDtos, DateRangeQueryDto queryDto);

        /// <summary>
        /// This uses the same route as the next method and reads the reply as a typed list of
        /// animals.
        /// </summary>
        [Get("/dairies/{dairyId}/genetics-herd-export/duplicateIsoIds")]
        Task<RestResult<IList<GeneticsAnimalExportDto>>> GetIsoIdDuplicateAnimalsAsync(string featureKey,
            ulong dairyId);

        /// <summary>
        /// This reads the duplicate ISO id reply from the route above as a raw stream instead of a
        /// list.
        /// </summary>
        [Get("/dairies/{dairyId}/genetics-herd-export/duplicateIsoIds")]
        Task<RestResult<Stream>> ExportIsoIdDuplicateAnimalsAsync(string featureKey, ulong dairyId);

        /// <summary>
        /// The breed code comes back as a plain string.
        /// </summary>
        [Get("/dairies/{dairyId}/genetics-herd-export/predominant-breed")]
        Task<RestResult<string>> GetHerdPredominantBreedCodeAsync(string featureKey, ulong dairyId);
    }
}
