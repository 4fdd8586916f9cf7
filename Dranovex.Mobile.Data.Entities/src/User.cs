/*
 * Holds a signed-in user's profile, credentials, settings and avatar, with recent cow, sire and
 * donor searches kept per dairy. The Get methods read a dairy's history and the Add methods write
 * an updated list back under that dairy's key. Writable dairy ids are kept as a separate list.
 */
using System.Collections.Generic;
using Dranovex.Mobile.Data.Extensions;

namespace Dranovex.Mobile.Data.Entities
{
    public class User
    {
        /// <summary>
        /// Settings is always created here, so a new User never has null settings unless they are
        /// later set to null.
        /// </summary>
        public User()
        {
            Settings = new UserSettings();
        }

        public ulong Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string DisplayName { get; set; }

        public string Email { get; set; }

        public byte[] EncryptedPassword { get; set; }

        public DetailedUser Details { get; set; }

        public UserSettings Settings { get; set; }

        public byte[] Avatar { get; set; }

        /// <summary>
        /// Each history maps a dairy id to the ids most recently searched there; all three start
        /// empty.
        /// </summary>
        public IDictionary<ulong, IList<ulong>> RecentlySearchedCows { get; set; } =
            new Dictionary<ulong, IList<ulong>>();

        public IDictionary<ulong, IList<ulong>> RecentlySearchedSires { get; set; } =
            new Dictionary<ulong, IList<ulong>>();

        public IDictionary<ulong, IList<ulong>> RecentlySearchedDonor { get; set; } =
            new Dictionary<ulong, IList<ulong>>();

        public List<ulong> WritableDairies { get; set; } = new List<ulong>();

        /// <summary>
        /// Returns false if any Clear throws; the histories cleared before that point stay cleared,
        /// and a null history is skipped by the ?. check.
        /// </summary>
        public bool ClearCowsHistory()
        {
            try
            {
                RecentlySearchedCows?.Clear();
                RecentlySearchedSires?.Clear();
                RecentlySearchedDonor?.Clear();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A dairy with no entry gets a new, unstored list, so adding to that list changes nothing;
        /// a dairy with an entry gets the stored list itself, so changing it edits the history. A
        /// null dictionary makes ContainsKey throw.
        /// </summary>
        public IList<ulong> GetCowHistory(ulong dairyId)
        {
            return !RecentlySearchedCows.ContainsKey(dairyId) ? new List<ulong>() : RecentlySearchedCows[dairyId];
        }

        public IList<ulong> GetSireHistory(ulong dairyId)
        {
            return !RecentlySearchedSires.ContainsKey(dairyId) ? new List<ulong>() : RecentlySearchedSires[dairyId];
        }

        public IList<ulong> GetDonorHistory(ulong dairyId)
        {
            return !RecentlySearchedDonor.ContainsKey(dairyId) ? new List<ulong>() : RecentlySearchedDonor[dairyId];
        }

        /// <summary>
        /// The result of AddOrReplaceWithLimit, called with a limit of 5, is always stored back
        /// under dairyId, so the first search for a dairy creates its key.
        /// </summary>
        public void AddCowToSearchHistory(ulong dairyId, ulong cowId)
        {
            var associatedCows = GetCowHistory(dairyId);
            RecentlySearchedCows[dairyId] = associatedCows.AddOrReplaceWithLimit(cowId, 5);
        }

        /// <summary>
        /// Follows the same read-update-store steps as AddCowToSearchHistory, using the sire
        /// history.
        /// </summary>
        public void AddSireToSearchHistory(ulong dairyId, ulong cowId)
        {
            var associatedCows = GetSireHistory(dairyId);
            RecentlySearchedSires[dairyId] = associatedCows.AddOrReplaceWithLimit(cowId, 5);
        }

        /// <summary>
        /// Follows the same steps once more, using the donor history.
        /// </summary>
        public void AddDonorToSearchHistory(ulong dairyId, ulong cowId)
        {
            var associatedCows = GetDonorHistory(dairyId);
            RecentlySearchedDonor[dairyId] = associatedCows.AddOrReplaceWithLimit(cowId, 5);
        }
        
        public int IdentityFilterStandard { get; set; }
    }
}
