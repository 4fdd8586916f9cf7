/*
 * Keeps the signed-in user's dairy list, profiles, features and herd configuration in step between
 * the remote API and the local LiteDB store, and answers reads from whichever side is available.
 * Methods that change access (request, cancel, accept, decline) call the API and then rerun
 * FetchDairiesAsync, so the local dairy collection always reflects the server after a successful
 * change. FetchDairiesAsync replaces the stored list wholesale, carries over each dairy's herd
 * package metadata, and then warms the profile and image caches. Several config readers try the
 * API first and fall back to the herd data in local storage when the call does not succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LiteDB;
using Dranovex.Api.Client;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Mobile.Data.Context;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Mapper;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Domain.Services.RequestHandler;
using Dranovex.Mobile.Domain.LocalStorage;
using Dranovex.Mobile.Infrastructure;
using Dranovex.Models.Ops;
using RequestStatus = Dranovex.Models.Ops.RequestStatus;
using Dairy = Dranovex.Mobile.Data.Entities.Dairy;
using VetCodeDefinition = Dranovex.Mobile.Data.Entities.VetCodeDefinition;

namespace Dranovex.Mobile.Domain.Services
{
    /// <summary>
    /// The service manage all operations related to the current authenticated user
    /// </summary>
    public class DairyService : ServiceBase, IDairyService
    {
        /// <summary>
        /// Local store holding the per-user dairy collections, the shared dairy profiles and the
        /// per-dairy, per-user feature records that this service reads and rewrites.
        /// </summary>
        private readonly LocalDbContext _dbContext;
        private readonly IMorpheusApiClient _morpheusApiClient;
        private readonly IImageCache _imageCache;
        private readonly ILocalStorage _localStorage;
        private readonly ISessionManager _sessionManager;

        public DairyService(LocalDbContext dbContext, IMorpheusApiClient morpheusApiClient, IImageCache imageCache,
            ILocalStorage localStorage, ISessionManager sessionManager,  MorpheusAuthenticationHelper morpheusAuthenticationHelper, IRequestHandler requestHandler) : base(morpheusAuthenticationHelper, requestHandler)
        {
            _dbContext = dbContext;
            _morpheusApiClient = morpheusApiClient;
            _imageCache = imageCache;
            _localStorage = localStorage;
            _sessionManager = sessionManager;
		}

        /// <summary>
        /// Get user Dairy summary list
        ///
        /// </summary>
        /// <returns>The dairy summaries.</returns>
        /// <param name="user">User.</param>
        /// <param name="offset">offset</param>
        /// <param name="count">maximum number of element to retrieve.</param>
        public async Task<IList<DairySummary>> GetMyDairiesAsync(User user, int offset, int count)
        {
            // Paging runs over the local collection only, in the order FindAll yields; for example
            // offset 10 and count 5 returns the 11th to 15th stored summaries, or fewer if the
            // collection is shorter.
            var myDairies = _dbContext.GetMyDairies(user.Id).FindAll().Skip(offset).Take(count).ToList();

            return await Task.FromResult(myDairies);
        }

        public void SaveDairySummary(ulong userId, DairySummary dairy)
        {
            // Upsert inserts a new summary or overwrites the one with the same Id in this user's
            // collection.
            _dbContext.GetMyDairies(userId).Upsert(dairy);
        }

        /// <summary>
        /// Get a Dairy summary 
        /// </summary>
        /// <returns>A dairy summary object.</returns>
        /// <param name="user">User.</param>
        /// <param name="id">Dairy Id to retrieve.</param>
        public async Task<DairySummary> GetDairyAsync(User user, ulong id)
        {
            // Reads from the local cache only, so a dairy not yet fetched by FetchDairiesAsync
            // comes back as null.
            var dairy = _dbContext.GetMyDairies(user.Id).FindById(id);
            return await Task.FromResult(dairy);
        }

        public async Task FetchDairiesAsync(User user)
        {
            // One request with page 0 and page size int.MaxValue is used to pull the whole list in
            // a single page.
            var myDairiesResult = await _morpheusApiClient.Dairies.GetMyDairiesAsync(new DairyQueryDto
            {
                Page = 0,
                PageSize = int.MaxValue,
                ProductType = DairyProductType.CowManagement,
            });
            if (myDairiesResult?.IsSuccessResult == true && myDairiesResult.SuccessValue != null)
            {
                // Only dairies that are connected, or have a sent request or a pending invite, are
                // kept; other access states are dropped from the local list.
                var myDairies = myDairiesResult.SuccessValue?.Items.Where(d => new[] { RequestStatus.Connected, RequestStatus.Sent, RequestStatus.Invited }.Contains(d.AccessStatus)).ToList();
                // The old records are read before the delete so their herd package metadata can be
                // copied onto the matching new summaries by Id.
                var outdatesDairies = _dbContext.GetMyDairies(user.Id).FindAll().ToList();
                // The collection is cleared and refilled instead of upserted, so dairies the
                // server no longer returns disappear locally.
                _dbContext.GetMyDairies(user.Id).DeleteAll();
                _dbContext.GetMyDairies(user.Id).Insert(myDairies.Select(d => d.ToDairySummary(outdatesDairies.FirstOrDefault(d2 => d2.Id == d.Id)?.HerdPackageMetadata)));
                // A token refresh happens only when the server list holds an Id not stored before;
                // with local {1,2} and server {2,3}, dairy 3 is new and the token is refreshed,
                // while server {1} triggers nothing.
                if (myDairies.Any(s => outdatesDairies.All(l => l.Id != s.Id)))
                {
                    await RefreshToken();
                }

                // Runs after the list is saved so each dairy's profile and image are cached for
                // later offline use.
                await MyDairiesPostProcessAsync(myDairies);
            }
        }

        /// <summary>
        /// Gets the cow card configuration.
        /// </summary>
        /// <returns>The card configuration.</returns>
        public async Task<IList<CowItemCard>> GetCowCardConfigAsync()
        {
            return await Task.FromResult(_localStorage.Herd.CowCardConfig);
        }

        /// <summary>
        /// Gets the cow events definition.
        /// </summary>
        /// <returns>The cow events definition.</returns>
        public async Task<IList<CowEventDefinition>> GetCowEventsDefinitionAsync()
        {
            return await Task.FromResult(_localStorage.Herd.EventsDefinition);
        }

        /// <summary>
        /// Fetch Dairy information
        /// </summary>
        /// <returns>The dairy async.</returns>
        /// <param name="dairyId">Dairy identifier.</param>
        public async Task<Dairy> FetchDairyAsync(ulong dairyId)
        {
            // A failed or null result yields null; on success the DTO is mapped to the local Dairy
            // entity.
            var fetchDairyAsyncResult = await CallApi(() => _morpheusApiClient.Dairies.GetAsync(dairyId));

            if (fetchDairyAsyncResult?.IsSuccessResult != true)
            {
                return null;
            }

            //Mapping.
            var dairy = fetchDairyAsyncResult.SuccessValue.ToDairy();

            // Return the dairy.
            return dairy;
        }

        /// <summary>
        /// Fetch Dairy Address information
        /// </summary>
        /// <returns>The dairy addess async.</returns>
        /// <param name="dairyId">Dairy identifier.</param>
        public async Task<Address> FetchDairyAddressAsync(ulong dairyId)
        {
            // Only the main address is requested; any failure or empty payload propagates as null.
            var restResult = await CallApi(() => _morpheusApiClient.Addresses.GetDairyAddressAsync(dairyId, AddressType.Main));
            return restResult?.SuccessValue?.ToAddress();
        }

        /// <summary>
        /// Fetch Zones owned by the dairy
        /// </summary>
        /// <returns>The dairy zones async.</returns>
        /// <param name="dairyId">Dairy identifier.</param>
        public async Task<IList<Zone>> FetchDairyZonesAsync(ulong dairyId)
        {
            // Requests every zone from offset 0; the two false flags are passed through unchanged
            // to the API client.
            var fetchDairyZonesAsyncResult = await CallApi(() => _morpheusApiClient.Zones.GetZonesAsync(dairyId, 0, int.MaxValue, false, false));

            if (fetchDairyZonesAsyncResult?.IsSuccessResult != true)
            {
                // Failure returns an empty list, so callers can iterate without a null check.
                return new List<Zone>();
            }

            return fetchDairyZonesAsyncResult.SuccessValue.Items.Select(z => z.ToZone()).ToList();
        }

        /// <summary>
        /// Request access to the dairy
        /// </summary>
        /// <returns>The dairy async.</returns>
        /// <param name="user">User.</param>
        /// <param name="dairyId">Dairy identifier.</param>
        public async Task<bool> RequestAccessAsync(User user, ulong dairyId)
        {
            var requestAccessAsyncResult = await CallApi(() => _morpheusApiClient.Dairies.RequestAccessToDairyAsync(dairyId));
            if (requestAccessAsyncResult?.IsSuccessResult != true)
            {
                return false;
            }

            // Update the dairy.
            await FetchDairiesAsync(user);

            return true;
        }

        /// <summary>
        /// Cancel a request to access to dairy
        /// </summary>
        /// <returns>The request async.</returns>
        /// <param name="user">User.</param>
        /// <param name="dairyId">Dairy identifier.</param>
        public async Task<bool> CancelRequestAsync(User user, ulong dairyId)
        {
            RestResult<bool> cancelRequestAsyncResult = null;

            // This path uses EnsureSessionClient instead of CallApi; if no session can be set up
            // the result stays null and the method returns false.
            if (await EnsureSessionClient())
                cancelRequestAsyncResult = await _morpheusApiClient.CurrentUser.CancelAccessRequestToDairyAsync(dairyId);

            if (cancelRequestAsyncResult?.IsSuccessResult != true)
            {
                return false;
            }

            // Update the dairy.
            await FetchDairiesAsync(user);

            return true;
        }

        /// <summary>
        ///     Accept invite to a dairy.
        /// </summary>
        /// <returns>The invite async.</returns>
        /// <param name="user">User.</param>
        /// <param name="dairyId">Dairy identifier.</param>
        public async Task<DairySummary> AcceptInviteAsync(User user, ulong dairyId)
        {
            RestResult<CollectionDto<UserDairyRoleDto>> acceptInviteAsyncResult = null;

            if (await EnsureSessionClient())
                acceptInviteAsyncResult = await _morpheusApiClient.CurrentUser.AcceptInviteToDairyAsync(dairyId);

            if (acceptInviteAsyncResult?.IsSuccessResult != true)
            {
                return null;
            }

            // Update the dairy.
            await FetchDairiesAsync(user);

            // The token is refreshed after the list update, and the dairy is then read back from
            // local storage, which is null if the accepted dairy is not among the filtered
            // statuses.
            await RefreshToken();

            // return the dairy.
            var dairy = _dbContext.GetMyDairies(user.Id).FindById(dairyId);
            return dairy;
        }

        /// <summary>
        /// Decline invite to a dairy.
        /// </summary>
        /// <returns>The invite task.</returns>
        /// <param name="user">User.</param>
        /// <param name="dairyId">Dairy identifier.</param>
        public async Task<bool> DeclineInviteAsync(User user, ulong dairyId)
        {
            RestResult<bool> declineInviteAsyncResult = null;

            if (await EnsureSessionClient())
                declineInviteAsyncResult = await _morpheusApiClient.CurrentUser.DeclineInviteToDairyAsync(dairyId);

            // Both a failed result and a missing result (no session) count as failure.
            if (declineInviteAsyncResult?.IsSuccessResult == false || declineInviteAsyncResult == null)
            {
                return false;
            }

            // Update the dairy.
            await FetchDairiesAsync(user);

            return true;
        }

        public async Task<IList<DairySummary>> SearchDairiesAsync(User user, int page, int pageSize, string findByDairyName, IList<DairySummary> myDairies)
        {
            try
            {
                var fetchDairiesResult = await CallApi(() => _morpheusApiClient.Dairies.FindDairiesAsync(new DairyQueryDto
                {
                    Page = page,
                    PageSize = pageSize,
                    ProductType = DairyProductType.CowManagement,
                    Find = findByDairyName
                }));
                // A null or failed response, such as when offline, gives an empty list rather than
                // an error.
                if (fetchDairiesResult?.IsSuccessResult == false || fetchDairiesResult == null)
                {
                    // maybe offline functionality
                    return new List<DairySummary>();
                }

                // Dairies already in the caller's own list are removed from the search results by
                // Id, so with own {4} and results {3,4,5} only 3 and 5 are returned.
                return fetchDairiesResult.SuccessValue.Items.Where(c => myDairies.All(m => m.Id != c.Id))
                         .Select(c => c.ToDairySummary()).ToList();
            }
            catch
            {
                return new List<DairySummary>();
            }
        }

        public async Task<byte[]> GetDairyImageAsync(DairyProfile dairy)
        {
            try
            {
                // Any exception from the image cache, including one thrown when no profile was
                // passed, is swallowed and yields null.
                return await _imageCache.GetImage(dairy.ImageUrl);
            }
            catch { return null; }
        }

        public async Task<DairyProfile> GetDairyProfileAsync(ulong dairyId)
        {
            // Cache-first: once a profile is stored it is returned without contacting the API
            // again.
            var dairy = _dbContext.MyDairiesProfiles.FindById(dairyId);

            if (dairy != null)
            {
                return dairy;
            }

            // Reached only on a cache miss; a failed call or an empty payload returns null and
            // stores nothing.
            var dairyProfile = await CallApi(() => _morpheusApiClient.Dairies.GetDairyProfileAsync(dairyId));

            if (dairyProfile?.IsSuccessResult != true)
            {
                return null;
            }
            if (dairyProfile.SuccessValue != null)
            {
                var dp = dairyProfile.SuccessValue.ToDairyProfile();

                // replace the local instance
                _dbContext.MyDairiesProfiles.Upsert(dp);

                return dp;
            }

            return null;
        }

        public void UpdateHerdPackageMetadata(User user, ulong dairyId, FileMetadata metadata)
        {
            // Expects the dairy to be stored already in this user's collection; the whole summary
            // is read, its metadata replaced and written back.
            var dairies = _dbContext.GetMyDairies(user.Id);
            var dairy = dairies.FindById(dairyId);
            dairy.HerdPackageMetadata = metadata;
            dairies.Upsert(dairy);
        }

        public async Task<ZoneHeartbeatSummary> GetLastHeartbeatsByDairy(ulong dairyId)
        {

            try
            {
                var heartbeats =
                    await CallApi(
                        () => _morpheusApiClient.ZoneIntegrations.GetHeartbeatsByDairyAsync(dairyId));

                // Of the returned heartbeats only the first automated CowVantage integration entry
                // is used; none found means null.
                var lastHeartbeat = heartbeats?.SuccessValue?.Items?.FirstOrDefault(x => x.IntegrationType == ZoneIntegrationType.CowVantageAutomated);
                return lastHeartbeat != null ? lastHeartbeat.ToZoneHeartbeatSummary() : null;
            }
            catch
            {
                return null;
            }

        }

        public bool ExistCPFiles()
        {
            // True only when local storage holds herd data with a dairy attached.
            return _localStorage.Herd != null && _localStorage.Herd?.Dairy != null;
        }

        public async Task<VetCodeDefinition> GetVetCodeAsync(ulong dairyId, int vetCode)
        {
            var onlineVetcodes =
                await CallApi(() => _morpheusApiClient.DairyConfigs.GetVetCodeDefinitionsAsync(dairyId));

            // A null response counts the same as a failed one and selects the local herd data.
            var isOnlineData = onlineVetcodes?.IsSuccessResult ?? false;
            // Both paths look up the one definition whose code matches vetCode; when none is found
            // the caller gets an empty VetCodeDefinition instead of null.
            var cowVetcodes = !isOnlineData
                ? _localStorage.Herd.VetCodes.FirstOrDefault(x => x.VetCode == vetCode)
                : onlineVetcodes.SuccessValue.Items?.FirstOrDefault(x => x.VetCode == vetCode).ToVetCodeDefinition();
            return cowVetcodes ?? new VetCodeDefinition();

        }

        public async Task<IList<int>> GetHospitalEventCodeDefinitionsAsync(ulong dairyId)
        {
            var onlineOverheadItems =
                await CallApi(() => _morpheusApiClient.OverheadItems.GetOverheadItemsAsync(dairyId));

            var isOnlineData = onlineOverheadItems?.IsSuccessResult ?? false;
            // Online data wins when the call succeeds; otherwise the hospital list event codes
            // come from the locally stored overhead items.
            var overheadItems = isOnlineData
                ? onlineOverheadItems?.SuccessValue?.HospitalListEventCodes?.ToList()
                : _localStorage.Herd.OverheadItems?.HospitalListEventCodes;
            // Missing data on either path ends as an empty list.
            return overheadItems ?? new List<int>();
        }

        public async Task<IList<ItemEntryDefinition>> GetItemEntryDefinitionAsync(ulong dairyId, int[] ids)
        {
            var onlineItemDefinitions =
                await CallApi(() => _morpheusApiClient.DairyConfigs.GetItemEntryDefinitions(dairyId, ids));

            var isOnlineData = onlineItemDefinitions?.IsSuccessResult ?? false;
            // The local fallback returns every stored definition, not only those listed in ids.
            var itemDefinitions = isOnlineData
                ? onlineItemDefinitions?.SuccessValue?.Items?.Select(x => x.ToItemEntryDefinition()).ToList()
                : _localStorage.Herd.ItemEntryDefinitions.ToList();
            // Only definitions that are stored and not protected are returned; for example entries
            // (stored, protected) and (stored, not protected) give just the second.
            return itemDefinitions?.Where(x => x.IsStored && !x.IsProtected).ToList() ?? new List<ItemEntryDefinition>();
        }

        /// <summary>
        /// Get only Items for Card Config of Cow that have been updated into ProxyCowUpdate
        /// </summary>
        /// <returns>The stored cow card items.</returns>
        public int[] GetStoredCowCardItems()
        {
            // Item numbers from all cards are flattened and deduplicated before matching.
            var onlineCardConfigitems = _localStorage.Herd.CowCardConfig.SelectMany(ic => ic.Items).Distinct().ToList();
            var onlineItemDefinitions = _localStorage.Herd.ItemEntryDefinitions.Where(i => i.IsStored).Select(it => it.ItemNumber);
            // The result is the card items that also have a stored definition; card items
            // {5,7,7,9} and stored definitions {7,9,12} give {7,9}.
            return onlineCardConfigitems.Intersect(onlineItemDefinitions).ToArray();
        }

        public async Task<DairyFeatures> GetDairyFeatures(ulong dairyId, ulong userId)
        {
            // Offline, the last saved features for this dairy and user are returned, which is null
            // when none were saved.
            if (!IsConnectionAvalaible)
            {
                try
                {
                    return _dbContext.DairyFeatures.FindAll().FirstOrDefault(x =>
                    x.DairyId == dairyId && x.UserId == userId);
                }
                catch (Exception)
                {
                    // A failing local read is answered with a features object whose product type
                    // is None.
                    return new DairyFeatures { ProductType = DairyProductType.None };
                }
            }

            var productFeatureResponse = await CallApi(() => _morpheusApiClient.ProductFeatureManagement
                .GetProductTypeFeaturesAsync(dairyId));
            if (productFeatureResponse?.IsSuccessResult ?? false)
            {
                var dairyFeaturesDto = productFeatureResponse.SuccessValue;
                var dairyFeatures = dairyFeaturesDto?.ToDairyFeatures(dairyId, userId);
                // Old rows for this dairy and user are deleted before the insert so only one
                // record per pair remains.
                _dbContext.DairyFeatures.DeleteMany(x => x.DairyId == dairyId && x.UserId == userId);
                _dbContext.DairyFeatures.Insert(dairyFeatures);
                return dairyFeatures;
            }

            // An online call that fails returns null and leaves any stored record untouched.
            return null;
        }

        private async Task MyDairiesPostProcessAsync(List<MyDairySummaryDto> dairies)
        {
            foreach (var dairy in dairies)
            {
                // Profiles are loaded one after another; each is taken from cache or fetched and
                // cached by GetDairyProfileAsync, and the image request then fills the image
                // cache.
                var dairyProfile = await GetDairyProfileAsync(dairy.Id);
                await GetDairyImageAsync(dairyProfile);
            }
        }
    }
}
