/*
 * Declares dairy-level operations for a user: listing their dairies by offset and count, searching
 * by name against an existing list, access requests and invites, and fetching a dairy's details,
 * zones, address, profile, image, features and definitions. It also saves a dairy summary and herd
 * package metadata per user.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.RequestHandler;

namespace Dranovex.Mobile.Domain.Services.Interfaces
{
    public interface IDairyService : IServiceBase
    {
        /// <summary>
        /// Offset and count page this list, while SearchDairiesAsync below pages by page number and
        /// page size.
        /// </summary>
        Task<IList<DairySummary>> GetMyDairiesAsync(User user, int offset, int count);
        Task<DairySummary> GetDairyAsync(User user, ulong id);
        /// <summary>
        /// The caller's own dairies are passed in alongside the name filter.
        /// </summary>
        Task<IList<DairySummary>> SearchDairiesAsync(User user, int page, int pageSize, string findByDairyName, IList<DairySummary> myDairies);
        Task FetchDairiesAsync(User user);
        Task<IList<CowItemCard>> GetCowCardConfigAsync();
        Task<IList<CowEventDefinition>> GetCowEventsDefinitionAsync();
        Task<IList<int>> GetHospitalEventCodeDefinitionsAsync(ulong dairyId);
        Task<Dairy> FetchDairyAsync(ulong dairyId);
        Task<Address> FetchDairyAddressAsync(ulong dairyId);
        Task<IList<Zone>> FetchDairyZonesAsync(ulong dairyId);
        Task<bool> RequestAccessAsync(User user, ulong dairyId);
        Task<bool> CancelRequestAsync(User user, ulong dairyId);
        Task<DairySummary> AcceptInviteAsync(User user, ulong dairyId);
        Task<bool> DeclineInviteAsync(User user, ulong dairyId);
        /// <summary>
        /// Takes the profile rather than an id, and returns the image as raw bytes.
        /// </summary>
        Task<byte[]> GetDairyImageAsync(DairyProfile dairy);
        Task<DairyProfile> GetDairyProfileAsync(ulong dairyId);
        void UpdateHerdPackageMetadata(User user, ulong dairyId, FileMetadata metadata);
        Task<ZoneHeartbeatSummary> GetLastHeartbeatsByDairy(ulong dairyId);
        Task<VetCodeDefinition> GetVetCodeAsync(ulong dairyId, int vetCode);
        Task<DairyFeatures> GetDairyFeatures(ulong dairyId, ulong userId);
        Task<IList<ItemEntryDefinition>> GetItemEntryDefinitionAsync(ulong dairyId, int[] ids);
        int[] GetStoredCowCardItems();
        void SaveDairySummary(ulong userId, DairySummary dairy);
        bool ExistCPFiles();
    }
}
