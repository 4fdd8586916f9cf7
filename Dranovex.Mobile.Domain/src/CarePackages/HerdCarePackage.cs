/*
 * Loads one dairy's herd data from a zip package kept in a local folder and serves it through
 * IHerdStorage. The constructor opens Compressed.zip under the given path, extracts the shared
 * index and configuration JSON files plus the sounds folder next to it, then deserializes them
 * through Mapper into the read-only properties. Per-cow files are extracted lazily: every cow
 * lookup goes through GetPathToCow, which unpacks that cow's files into cows/<id> the first time
 * the folder is missing and then reads the requested JSON from disk. The archive stays open for
 * those lazy extractions until Dispose, and searches run over CowIndex with a pattern fixed at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Compression;
using Newtonsoft.Json;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Mobile.Domain.LocalStorage;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Mapper;
using Dranovex.Mobile.Domain.Mapper.CustomDto;
using Dranovex.Mobile.Domain.Search;

namespace Dranovex.Mobile.Domain.CarePackages
{
    public class HerdCarePackage : IHerdStorage, IDisposable
    {
        /// <summary>
        /// Root folder holding Compressed.zip; extracted entries are written beneath it under their
        /// zip-relative names, so "config/items.json" lands in a config subfolder.
        /// </summary>
        readonly string _path;
        internal static class Directories
        {
            public const string CowDirectory = "cows";
        }

        /// <summary>
        /// Each name is both a zip entry path and the relative path of the extracted file, which is
        /// why the config entries carry their "config/" prefix.
        /// </summary>
        internal static class Files
        {
            public const string CompressedPackage = "Compressed.zip";
            public const string CowsIndex = "cows.json";
            public const string CowData = "cow.json";
            public const string Profile = "profile.json";
            public const string CowPrevLacts = "prevlacts.json";
            public const string CowEvents = "events.json";
            public const string CowTestDays = "testdays.json";
            public const string CowItems = "items.json";
            public const string CowDailyMilk = "daily.json";
            public const string RfIdIndex = "rfidIndex.json";
            public const string ItemsDefinition = "config/items.json";
            public const string OverheadItems = "config/overheadItems.json";
            public const string SourceFarms = "config/sourceFarms.json";
            public const string MobileFeatureFlags = "config/mobileFeatureFlags.json";
            public const string FeatureFlags = "config/featureFlags.json";
            public const string EventsEntryDefinitions = "config/eventEntryDefinitions.json";
            public const string ItemsEntryDefinitions = "config/itemEntryDefinitions.json";
            public const string BreddingCodes = "config/breedingCodes.json";
            public const string Pens = "pens.json";
            public const string Sires = "sires.json";
            public const string VetCodes = "config/vetCodes.json";
            public const string Protocols = "config/protocols.json";
            public const string Cowcard = "config/cowcard.json";
            public const string Events = "config/events.json";
            public const string Zones = "zones.json";
            /// <summary>
            /// A folder name, not a file: it is unpacked as a whole by ExtractFolder rather than by
            /// ExtractFile.
            /// </summary>
            public const string Sounds = "sounds";
            /// <summary>
            /// Combined with the dairy id to name the dairy file, e.g. dairy 42 gives "42.json".
            /// </summary>
            public const string JsonExtension = "json";

        }

        public Dairy Dairy { get; }
        public DairyProfile Profile { get; }
        public IList<CowItemCard> CowCardConfig { get; }
        public IList<CowEventDefinition> EventsDefinition { get; }
        public IList<Zone> Zones { get; }
        /// <summary>
        /// Keyed by DairyCowId; built with ToDictionary, so a duplicate id in cows.json makes the
        /// constructor throw.
        /// </summary>
        public Dictionary<ulong, DairyCowIndexElement> CowIndex { get; }
        /// <summary>
        /// Maps an electronic id string to its DairyCowId, read by GetCowIdByEletronicId.
        /// </summary>
        public Dictionary<string, ulong> RfIdIndex { get; }
        public IList<CowItemDefinition> DairyCowIdentityFilters { get; set; }
        public IList<CowItemDefinition> ItemsDefinition { get; }
        public IList<EventEntryDefinition> EventEntryDefinitions { get; }
        public IList<ItemEntryDefinition> ItemEntryDefinitions { get; }
        public IList<ProtocolDefinition> Protocols { get; }
        public OverheadItems OverheadItems { get; }
        public IList<SourceFarm> SourceFarms { get; }
        public MobileFeatureFlags MobileFeatureFlags { get; }
        public IList<string> FeatureFlags { get; }
        public IList<Sire> Sires { get; }
        public IList<Pen> Pens { get; }
        public IList<VetCodeDefinition> VetCodes { get; }

        /// <summary>
        /// Order matters here: files must be extracted before any read, ItemsDefinition and
        /// OverheadItems must be loaded before LoadCowIdentityFilters and the search pattern, and
        /// OverheadItems gates SourceFarms. Reads without a try (rfid index, sires, vet codes, cows
        /// index, dairy file, profile, cowcard, zones) throw out of the constructor when their file
        /// is missing or unreadable.
        /// </summary>
        public HerdCarePackage(string path, ulong dairyId)
        {
            try
            {
                _path = path;
                if (_zipArchive != null)
                    _zipArchive.Dispose();

                // The archive is kept open in a field so EnsureDecompressed can extract per-cow
                // entries later; Dispose releases it.
                _zipArchive = ZipFile.OpenRead(Path.Combine(_path, Files.CompressedPackage));

                // ExtractFile overwrites, so the shared files on disk are refreshed from the
                // package on every construction.
                ExtractSource(dairyId);
                // Sound files already on disk are left as they are; only missing ones are
                // extracted.
                ExtractFolder(Files.Sounds);
            }
            catch (Exception ex)
            {

            }

            // The reads below run even if opening or extracting failed above, using whatever files
            // an earlier extraction left on disk.
            using (var reader = new StreamReader(Path.Combine(_path, Files.RfIdIndex)))
            {
                RfIdIndex = JsonConvert.DeserializeObject<Dictionary<string, ulong>>(reader.ReadToEnd());
            }

            try
            {
                using (var reader = new StreamReader(Path.Combine(_path, Files.ItemsDefinition)))
                {
                    // On failure ItemsDefinition stays null, which is why later uses of it go
                    // through the null-conditional operator.
                    ItemsDefinition = JsonConvert.DeserializeObject<List<CowItemDefinitionDto>>(reader.ReadToEnd()).Select(cid => Mapper.Mapper.ToCowItemDefinition(cid)).ToList();
                }
            }
            catch (Exception ex)
            {

            }

            try
            {
                using (var reader = new StreamReader(Path.Combine(_path, Files.EventsEntryDefinitions)))
                {
                    EventEntryDefinitions = JsonConvert.DeserializeObject<List<EventEntryDefinitionCustomDto>>(reader.ReadToEnd()).Select(cid => Mapper.Mapper.ToEventEntryDefinition(cid)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Falls back to an empty list so callers can enumerate without a null check.
                EventEntryDefinitions = new List<EventEntryDefinition>();
            }

            try
            {
                var filePath = Path.Combine(_path, Files.ItemsEntryDefinitions);
                // An absent file leaves ItemEntryDefinitions null, while a read or parse failure
                // sets it to an empty list.
                if (File.Exists(filePath))
                {
                    using (var reader = new StreamReader(filePath))
                    {
                        ItemEntryDefinitions = JsonConvert.DeserializeObject<List<ItemEntryDefinitionCustomDto>>(reader.ReadToEnd())
                            .Select(ied => Mapper.Mapper.ToItemEntryDefinition(ied)).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                ItemEntryDefinitions = new List<ItemEntryDefinition>();
            }

            try
            {
                using (var reader = new StreamReader(Path.Combine(_path, Files.Protocols)))
                {
                    Protocols = JsonConvert.DeserializeObject<List<ProtocolDefinitionDto>>(reader.ReadToEnd()).Select(cid => Mapper.Mapper.ToProtocols(cid)).ToList();
                }
            }
            catch (Exception ex)
            {
                Protocols = new List<ProtocolDefinition>();
            }

            using (var reader = new StreamReader(Path.Combine(_path, Files.Sires)))
            {
                Sires = JsonConvert.DeserializeObject<List<DairySireDto>>(reader.ReadToEnd()).Select(cid => Mapper.Mapper.ToSire(cid)).ToList();
            }

            using (var reader = new StreamReader(Path.Combine(_path, Files.VetCodes)))
            {
                VetCodes = JsonConvert.DeserializeObject<List<VetCodeDefinitionDto>>(reader.ReadToEnd()).Select(cid => Mapper.Mapper.ToVetCodeDefinition(cid)).ToList();
            }


            var overheadItemsFilePath = Path.Combine(_path, Files.OverheadItems);
            // OverheadItems stays null when the file is absent; a parse error here is not caught
            // and ends construction.
            if (File.Exists(overheadItemsFilePath))
            {
                using (var reader = new StreamReader(overheadItemsFilePath))
                {
                    OverheadItems = Mapper.Mapper.ToOverheadItems(JsonConvert.DeserializeObject<OverheadItemsDto>(reader.ReadToEnd()));
                }
            }

            SourceFarms = new List<SourceFarm>();
            // Source farms are loaded only when a positive DotIdFactor exists; otherwise the list
            // stays empty even if the file is present.
            if (OverheadItems != null && OverheadItems.DotIdFactor > 0)
            {
                var sourceFarmsFilePath = Path.Combine(_path, Files.SourceFarms);
                if (File.Exists(sourceFarmsFilePath))
                {
                    try
                    {
                        using (var reader = new StreamReader(Path.Combine(_path, Files.SourceFarms)))
                        {
                            SourceFarms = JsonConvert.DeserializeObject<List<SourceFarmDto>>(reader.ReadToEnd()).Select(sf => Mapper.Mapper.ToSourceFarm(sf)).ToList();
                        }
                    }
                    catch { SourceFarms = new List<SourceFarm>(); }

                }
            }

            // Order the cow identity filters so that the cow identity property is always at the beginning
            LoadCowIdentityFilters();

            // The cow index is required and becomes the dictionary that GetCow(int) and SearchCows
            // scan.
            using (var reader = new StreamReader(Path.Combine(_path, Files.CowsIndex)))
            {
                this.CowIndex = JsonConvert.DeserializeObject<List<DairyCowIndexElement>>(reader.ReadToEnd())
                    .ToDictionary(k => k.DairyCowId, e => e);
            }

            var mobileFeatureFlagsFilePath = Path.Combine(_path, Files.MobileFeatureFlags);
            // MobileFeatureFlags ends up null both when the file is absent and when it cannot be
            // parsed; FeatureFlags below behaves the same way.
            if (File.Exists(mobileFeatureFlagsFilePath))
            {
                try
                {
                    using (var reader = new StreamReader(mobileFeatureFlagsFilePath))
                    {
                        MobileFeatureFlags = Mapper.Mapper.ToMobileFeatureFlags(JsonConvert.DeserializeObject<MobileFeatureFlagsDto>(reader.ReadToEnd()));
                    }
                }
                catch (Exception ex)
                {
                    MobileFeatureFlags = null;
                }
            }

            try
            {
                var featureFlagsFilePath = Path.Combine(_path, Files.FeatureFlags);
                if (File.Exists(featureFlagsFilePath))
                {
                    using (var reader = new StreamReader(featureFlagsFilePath))
                    {
                        FeatureFlags = JsonConvert.DeserializeObject<List<string>>(reader.ReadToEnd());

                    }
                }
            }
            catch (Exception ex)
            {
                FeatureFlags = null;
            }
            // The dairy record lives in a file named after the dairy id, matching the last entry
            // extracted by ExtractSource.
            using (var reader = new StreamReader(Path.Combine(_path, $"{dairyId}.{Files.JsonExtension}")))
            {
                Dairy = Mapper.Mapper.ToDairy(JsonConvert.DeserializeObject<DairyDto>(reader.ReadToEnd()));
            }

            using (var reader = new StreamReader(Path.Combine(_path, Files.Profile)))
            {
                Profile = Mapper.Mapper.ToDairyProfile(JsonConvert.DeserializeObject<DairyProfileDto>(reader.ReadToEnd()));
            }

            using (var reader = new StreamReader(Path.Combine(_path, Files.Cowcard)))
            {
                // Only the ItemCards collection of the cowcard config is kept, each card mapped
                // separately.
                CowCardConfig = JsonConvert.DeserializeObject<CowCardConfigDto>(reader.ReadToEnd()).ItemCards.Select(ic => Mapper.Mapper.ToCowItemCard(ic)).ToList();
            }
            try
            {
                using (var reader = new StreamReader(Path.Combine(_path, Files.Events)))
                {
                    // EventsDefinition stays null if events.json is missing or malformed.
                    EventsDefinition = JsonConvert.DeserializeObject<List<EventCodeDefinitionDto>>(reader.ReadToEnd()).Select(ed => Mapper.Mapper.ToCowEventDefinition(ed)).ToList();
                }
            }
            catch (Exception ex)
            {
            }

            using (var reader = new StreamReader(Path.Combine(_path, Files.Zones)))
            {
                Zones = JsonConvert.DeserializeObject<List<ZoneDto>>(reader.ReadToEnd()).Select(z => Mapper.Mapper.ToZone(z)).ToList();
            }

            Pens = new List<Pen>();
            string pensPath = Path.Combine(_path, Files.Pens);
            // Pens are optional; a missing or unreadable file yields an empty list.
            if (File.Exists(pensPath))
            {
                try
                {
                    using (var reader = new StreamReader(Path.Combine(_path, Files.Pens)))
                    {
                        Pens = JsonConvert.DeserializeObject<List<PenDto>>(reader.ReadToEnd()).Select(p => Mapper.Mapper.ToPen(p)).ToList();
                    }
                }
                catch { Pens = new List<Pen>(); }
            }

            // Comparing with true turns a null ItemsDefinition into false, so a missing items file
            // simply disables the BNAME pattern.
            var isBnameEnabled = ItemsDefinition?.Any(def => def.StandardItemNumber == (int)StandardItemNumber.BNAME) == true;
            SearchPattern = GetSearchPattern(isBnameEnabled, OverheadItems?.DotIdFactor ?? 0, OverheadItems?.ReverseDotId ?? false);
        }

        /// <summary>
        /// Walks every DairyCowIdentityProperty value, treating its numeric value as a
        /// StandardItemNumber, and keeps the matching item definitions. If definitions exist for
        /// three identity items and OverheadItems names one of them as the identity property, that
        /// one goes first and the other two follow sorted by Name. With OverheadItems null the
        /// comparison is never true, so all matches are sorted alphabetically.
        /// </summary>
        private void LoadCowIdentityFilters()
        {
            DairyCowIdentityFilters = new List<CowItemDefinition>();
            CowItemDefinition cowIdentityDefinition = null;
            foreach (DairyCowIdentityProperty cowIdentity in Enum.GetValues(typeof(DairyCowIdentityProperty)))
            {
                var definition = ItemsDefinition?.FirstOrDefault(def => def.StandardItemNumber == (int)cowIdentity);
                if (definition != null)
                {
                    if (definition.StandardItemNumber == OverheadItems?.DairyCowIdentityProperty) cowIdentityDefinition = definition;
                    else DairyCowIdentityFilters.Add(definition);
                }
            }
            if (DairyCowIdentityFilters.Count > 1) DairyCowIdentityFilters = DairyCowIdentityFilters.OrderBy(c => c.Name).ToList();
            if (cowIdentityDefinition != null) DairyCowIdentityFilters.Insert(0, cowIdentityDefinition);
        }

        /// <summary>
        /// Returns null when cow.json is absent, which covers a cow missing from the package as
        /// well as a failed extraction.
        /// </summary>
        public CowDto GetCow(ulong dairyCowId)
        {
            var cowFilePath = Path.Combine(GetPathToCow(dairyCowId), Files.CowData);
            if (!File.Exists(cowFilePath))
            {
                return null;
            }

            using (var reader = new StreamReader(cowFilePath))
            {
                return JsonConvert.DeserializeObject<CowDto>(reader.ReadToEnd());
            }
        }

        /// <summary>
        /// Linear scan of the index values; if cow numbers repeat, the first match in dictionary
        /// enumeration order wins.
        /// </summary>
        public CowDto GetCow(int cowNumber)
        {
            var dairyCowId = this.CowIndex.Values.FirstOrDefault(c => c.CowNumber == cowNumber)?.DairyCowId;
            if (dairyCowId.HasValue)
            {
                return GetCow(dairyCowId.Value);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns 0 for an unknown electronic id, so callers treat 0 as "not found".
        /// </summary>
        public ulong GetCowIdByEletronicId(string electronidId)
        {
            if (!RfIdIndex.ContainsKey(electronidId))
            {
                return 0ul;
            }
            return RfIdIndex[electronidId];
        }

        /// <summary>
        /// Fixed once in the constructor from the BNAME item definition and the overhead dot-id
        /// settings.
        /// </summary>
        public CowSearchPattern SearchPattern { get; }

        public IList<ItemEntryDefinition> ItemsEntryDefinition { get; }

        public bool Updated { get; set; }

        public IList<CowIndex> SearchCows(int page, int pageSize, string findBy, CowSearchPattern? pattern = null)
        {
            // An explicit pattern always wins; otherwise the stored Bname pattern is replaced by
            // Default, so name search happens only when a caller asks for it. A null findBy is
            // passed on as an empty string.
            var cowSearchPattern = pattern ?? (SearchPattern == CowSearchPattern.Bname ? CowSearchPattern.Default : SearchPattern);
            return CowSearchStrategyContext.GetCowSearchResults(cowSearchPattern, this.CowIndex, findBy ?? string.Empty, OverheadItems?.DotIdFactor ?? 0, page, pageSize);
        }

        public IList<CowPrevLactDto> GetPrevLacts(ulong dairyCowId)
        {
            // Null when the cow has no prevlacts.json; otherwise a List built from the
            // deserialized data. The three methods below follow the same rule for their own files.
            return this.GetCowData<IList<CowPrevLactDto>>(dairyCowId, Files.CowPrevLacts)?.ToList();
        }

        public IList<CowEventDto> GetEvents(ulong dairyCowId)
        {
            return this.GetCowData<IList<CowEventDto>>(dairyCowId, Files.CowEvents)?.ToList();
        }

        public IList<CowTestDayDto> GetTestDays(ulong dairyCowId)
        {
            return this.GetCowData<IList<CowTestDayDto>>(dairyCowId, Files.CowTestDays)?.ToList();
        }

        public IList<CowItemDto> GetCowItems(ulong dairyCowId)
        {
            return this.GetCowData<IList<CowItemDto>>(dairyCowId, Files.CowItems)?.ToList();
        }

        /// <summary>
        /// Returns null when the cow has no daily.json.
        /// </summary>
        public DailyMilkProductionDto GetDailyMilkProduction(ulong dairyCowId)
        {
            return this.GetCowData<DailyMilkProductionDto>(dairyCowId, Files.CowDailyMilk);
        }

        /// <summary>
        /// Reads the raw DTOs from disk on each call, independent of the DotIdFactor gate used for
        /// the SourceFarms property; an absent or unreadable file yields an empty list.
        /// </summary>
        public IList<SourceFarmDto> GetSourceFarms()
        {
            var sourceFarmsFilePath = Path.Combine(_path, Files.SourceFarms);
            if (!File.Exists(sourceFarmsFilePath))
                return new List<SourceFarmDto>();

            try
            {
                using (var reader = new StreamReader(sourceFarmsFilePath))
                {
                    return JsonConvert.DeserializeObject<List<SourceFarmDto>>(reader.ReadToEnd()).ToList();
                }
            }
            catch { return new List<SourceFarmDto>(); }

        }

        /// <summary>
        /// Reads and deserializes the file on every call with no caching; a missing file returns
        /// default(T), which is null for the list and DTO types used here.
        /// </summary>
        private T GetCowData<T>(ulong dairyCowId, string fileName)
        {
            var filePath = Path.Combine(GetPathToCow(dairyCowId), fileName);
            if (!File.Exists(filePath))
            {
                return default(T);
            }

            using (var reader = new StreamReader(filePath))
            {
                var data = JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
                return data;
            }
        }

        /// <summary>
        /// Checks in priority order. Example: bnameEnabled false, a positive factor and
        /// reverseDotId true gives ReverseDotId; reverseDotId true with a factor of 0 falls through
        /// to Default.
        /// </summary>
        private CowSearchPattern GetSearchPattern(bool bnameEnabled, int dotIdFactor, bool reverseDotId)
        {
            if (bnameEnabled) return CowSearchPattern.Bname;
            if (reverseDotId && dotIdFactor > 0) return CowSearchPattern.ReverseDotId;
            if (dotIdFactor > 0) return CowSearchPattern.DotId;
            return CowSearchPattern.Default;
        }


        /// <summary>
        /// Has a side effect: it may extract the cow's files from the archive before returning the
        /// folder path.
        /// </summary>
        private string GetPathToCow(ulong dairyCowId)
        {
            EnsureDecompressed(dairyCowId);
            return Path.Combine(_path, Directories.CowDirectory, dairyCowId.ToString());
        }

        /// <summary>
        /// The cow folder's existence is the only marker, so a folder that exists is never
        /// re-extracted. If the package has no entries for the cow, no folder is created and each
        /// later call tries again.
        /// </summary>
        private void EnsureDecompressed(ulong dairyCowId)
        {
            if (Directory.Exists(Path.Combine(_path, Directories.CowDirectory, dairyCowId.ToString())))
                return;

            try
            {
                // The six per-cow files that GetCow and GetCowData read; any not present in the
                // archive are skipped by ExtractFile.
                string[] files = {
                    Files.CowData,
                    Files.CowDailyMilk,
                    Files.CowEvents,
                    Files.CowItems,
                    Files.CowPrevLacts,
                    Files.CowTestDays
                };

                foreach (var file in files)
                    ExtractFile($"{Directories.CowDirectory}/{dairyCowId}/{file}");
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Lists the shared files read by the constructor, including the dairy file named after its
        /// id; entries absent from the archive are skipped.
        /// </summary>
        private void ExtractSource(ulong dairyId)
        {
            string[] files = {
                    Files.CowsIndex,
                    Files.RfIdIndex,
                    Files.Sires,
                    Files.ItemsEntryDefinitions,
                    Files.ItemsDefinition,
                    Files.EventsEntryDefinitions,
                    Files.Protocols,
                    Files.Sires,
                    Files.VetCodes,
                    Files.OverheadItems,
                    Files.SourceFarms,
                    Files.MobileFeatureFlags,
                    Files.FeatureFlags,
                    Files.Profile,
                    Files.Cowcard,
                    Files.Events,
                    Files.Zones,
                    Files.Pens,
                    $"{dairyId}.{Files.JsonExtension}"
                };

            foreach (var file in files)
                ExtractFile(file);
        }

        /// <summary>
        /// The entry's full name is reused as the relative destination path, and its parent folders
        /// are created first so ExtractToFile can write there.
        /// </summary>
        private void ExtractFile(string file)
        {
            var entry = _zipArchive.GetEntry(file);
            if (entry == null)
                return;
            var destFileName = Path.Combine(_path, entry.FullName);
            var directory = Path.GetDirectoryName(destFileName);

            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            // Overwrite is true, so an existing file is replaced by the archive copy.
            entry.ExtractToFile(destFileName, true);
        }

        /// <summary>
        /// Picks only entries whose parent folder is exactly the given folder, so nested subfolders
        /// are excluded; entries with an empty Name are directory entries and are filtered out.
        /// </summary>
        private void ExtractFolder(string folder)
        {
            try
            {
                var destFolder = Path.Combine(_path, folder);

                if (!Directory.Exists(destFolder))
                    Directory.CreateDirectory(destFolder);

                var entries = _zipArchive.Entries.Where(currEntry => Path.GetDirectoryName(currEntry.FullName) == folder)
                                                 .Where(currEntry => !string.IsNullOrEmpty(currEntry.Name));

                foreach (var entry in entries)
                {
                    var entryFullPath = Path.Combine(destFolder, entry.Name);
                    // Existing files are kept, unlike ExtractFile, so sounds are written only
                    // once.
                    if (!File.Exists(entryFullPath))
                        entry.ExtractToFile(entryFullPath);
                }
            }
            catch (Exception ex)
            {

            }
        }
        #region IDisposable Support
        /// <summary>
        /// Opened in the constructor and used by ExtractFile and ExtractFolder until disposed.
        /// </summary>
        private ZipArchive _zipArchive;
        private bool _disposedValue = false;

        /// <summary>
        /// The _disposedValue flag makes repeated calls do nothing after the first.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _zipArchive?.Dispose();
                }
                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
