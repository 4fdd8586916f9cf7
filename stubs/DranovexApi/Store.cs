// Stand-in for the product's backend (not served here): the in-memory state, seeded from the JSON files in seed/,
// the login tokens and the herd care package built from the herd data.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Messages;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;

namespace DranovexApi
{
    public class Access
    {
        public RequestStatus Status { get; set; }
        public DairyAccessLevel Level { get; set; }
        public ulong RoleId { get; set; }
        public DateTimeOffset? EmailSentAt { get; set; }
    }

    public class UserRec : UserProfileWithAddressDto
    {
        public string Password { get; set; }
        public bool AgreementPending { get; set; }
        public Dictionary<ulong, Access> Dairies { get; set; } = new Dictionary<ulong, Access>();
    }

    public class DairyRec : DairyDto
    {
        public JObject Features { get; set; }
    }

    public class CowRec
    {
        public CowDto Cow { get; set; }
        public List<CowItemDto> Items { get; set; } = new List<CowItemDto>();
        public List<CowEventDto> Events { get; set; } = new List<CowEventDto>();
        public List<CowTestDayDto> TestDays { get; set; } = new List<CowTestDayDto>();
        public List<CowPrevLactDto> PrevLacts { get; set; } = new List<CowPrevLactDto>();
        public DailyMilkProductionDto Daily { get; set; }
    }

    public partial class Herd
    {
        public ulong DairyId { get; set; }
        public List<PenDto> Pens { get; set; } = new List<PenDto>();
        public List<ZoneDto> Zones { get; set; } = new List<ZoneDto>();
        public List<DairySireDto> Sires { get; set; } = new List<DairySireDto>();
        public List<CowRec> Cows { get; set; } = new List<CowRec>();
        public List<DairyEmbryoDto> Embryos { get; set; } = new List<DairyEmbryoDto>();
        public List<WorklistRec> Worklists { get; set; } = new List<WorklistRec>();
        public List<TaskRec> Tasks { get; set; } = new List<TaskRec>();
        public List<ZoneHeartbeatSummaryDto> Heartbeats { get; set; } = new List<ZoneHeartbeatSummaryDto>();
        // Package files by their path in the zip ("config/items.json" ...), in the shapes HerdCarePackage reads.
        public Dictionary<string, JToken> Config { get; set; } = new Dictionary<string, JToken>();
        public int Version { get; set; } = 1;
        public DateTimeOffset LastModified { get; set; } = Store.Now();
    }

    public record Mail(string To, string Kind, DateTimeOffset At);
    public record Feedback(ulong UserId, FeedbackMessageDto Message, DateTimeOffset At);

    public class Store
    {
        public static readonly JsonSerializerSettings Json = new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() },
            NullValueHandling = NullValueHandling.Ignore
        };

        // File types of the config files, so a seed in the wrong shape fails at start rather than in the app.
        static readonly Dictionary<string, Type> ConfigTypes = new Dictionary<string, Type>
        {
            ["config/items.json"] = typeof(List<CowItemDefinitionDto>),
            ["config/vetCodes.json"] = typeof(List<VetCodeDefinitionDto>),
            ["config/overheadItems.json"] = typeof(OverheadItemsDto),
            ["config/cowcard.json"] = typeof(CowCardConfigDto),
            ["config/events.json"] = typeof(List<EventCodeDefinitionDto>),
            ["config/protocols.json"] = typeof(List<ProtocolDefinitionDto>),
            ["config/eventEntryDefinitions.json"] = typeof(List<EventEntryDefinitionDto>),
            ["config/itemEntryDefinitions.json"] = typeof(List<ItemEntryDefinitionDto>),
            ["config/sourceFarms.json"] = typeof(List<SourceFarmDto>),
            ["config/mobileFeatureFlags.json"] = typeof(MobileFeatureFlagsDto),
            ["config/featureFlags.json"] = typeof(List<string>),
        };

        readonly byte[] _secret = RandomNumberGenerator.GetBytes(32);
        public string SeedDir { get; }
        // Absolute address of the API root as the caller reached it (set on each request), for the image addresses.
        public string PublicBase { get; set; } = "http://127.0.0.1:5080/api/";
        public string Url(string path) => string.IsNullOrEmpty(path) || path.Contains("://") ? path : PublicBase + path;
        public List<UserRec> Users { get; }
        public List<DairyRec> Dairies { get; }
        public List<SystemMessageDto> Messages { get; }
        public Dictionary<ulong, Herd> Herds { get; }
        public Dictionary<string, byte[]> Files { get; } = new Dictionary<string, byte[]>();
        public List<Mail> Outbox { get; } = new List<Mail>();
        public List<Feedback> Feedbacks { get; } = new List<Feedback>();
        // The requests answered, as the log prints them.
        public List<string> Requests { get; } = new List<string>();
        public TimeSpan TokenLifetime { get; set; } = TimeSpan.FromSeconds(int.TryParse(Environment.GetEnvironmentVariable("DRANOVEX_TOKEN_SECONDS"), out var s) ? s : 3600);

        public Store(string seedDir)
        {
            SeedDir = seedDir;
            T Read<T>(string name) => JsonConvert.DeserializeObject<T>(File.ReadAllText(Path.Combine(seedDir, name)));
            Users = Read<List<UserRec>>("users.json");
            Dairies = Read<List<DairyRec>>("dairies.json");
            Messages = Read<List<SystemMessageDto>>("messages.json");
            Herds = Directory.GetFiles(seedDir, "herd-*.json").Select(f => JsonConvert.DeserializeObject<Herd>(File.ReadAllText(f))).ToDictionary(h => h.DairyId);
            foreach (var h in Herds.Values)
                foreach (var (file, token) in h.Config)
                    if (ConfigTypes.TryGetValue(file, out var type)) token.ToObject(type);
            foreach (var h in Herds.Values) h.TimeZone = Dairies.First(d => d.Id == h.DairyId).TimeZone;
            foreach (var h in Herds.Values) h.Rebase(Now().Date);
            foreach (var f in Directory.GetFiles(Path.Combine(seedDir, "images")))
                Files["images/" + Path.GetFileName(f)] = File.ReadAllBytes(f);
        }

        // Whole seconds, as the Last-Modified header carries them.
        public static DateTimeOffset Now() => DateTimeOffset.FromUnixTimeSeconds(DateTimeOffset.UtcNow.ToUnixTimeSeconds());

        public static T As<T>(object o) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(o));

        public UserRec UserByEmail(string email) => Users.FirstOrDefault(u => string.Equals(u.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));

        public void Touch(ulong dairyId)
        {
            if (!Herds.TryGetValue(dairyId, out var h)) return;
            h.Version++;
            h.LastModified = Now();
        }

        // ---- tokens: base64url(header).base64url(payload).base64url(HMAC-SHA256) ----
        static string B64(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        static byte[] UnB64(string s)
        {
            s = s.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '='));
        }

        public string IssueToken(UserRec u)
        {
            var permissions = u.Dairies.Where(d => d.Value.Status == RequestStatus.Connected).ToDictionary(d => d.Key.ToString(), d => (ulong)d.Value.Level);
            var payload = new JObject
            {
                ["Id"] = u.Id.ToString(),
                ["email"] = u.Email,
                ["TokenType"] = u.AgreementPending ? "AgreementPending" : "Login",
                ["UserPermissions"] = JsonConvert.SerializeObject(new { DairyPermissions = permissions }),
                ["exp"] = DateTimeOffset.UtcNow.Add(TokenLifetime).ToUnixTimeSeconds()
            };
            var head = B64(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}")) + "." + B64(Encoding.UTF8.GetBytes(payload.ToString(Formatting.None)));
            return head + "." + B64(HMACSHA256.HashData(_secret, Encoding.UTF8.GetBytes(head)));
        }

        // The user a bearer token names, when its signature is ours and it has not expired.
        public (UserRec User, bool Pending) ReadToken(string authorization)
        {
            try
            {
                var token = authorization?.Split(' ', 2) is { Length: 2 } p && p[0].Equals("bearer", StringComparison.OrdinalIgnoreCase) ? p[1].Trim() : null;
                var parts = token?.Split('.');
                if (parts?.Length != 3 || !CryptographicOperations.FixedTimeEquals(UnB64(parts[2]), HMACSHA256.HashData(_secret, Encoding.UTF8.GetBytes(parts[0] + "." + parts[1]))))
                    return (null, false);
                var payload = JObject.Parse(Encoding.UTF8.GetString(UnB64(parts[1])));
                if ((long)payload["exp"] < DateTimeOffset.UtcNow.ToUnixTimeSeconds()) return (null, false);
                var user = Users.FirstOrDefault(u => u.Id.ToString() == (string)payload["Id"]);
                return (user, (string)payload["TokenType"] == "AgreementPending");
            }
            catch (FormatException) { return (null, false); }
        }

        // ---- herd care package: the Compressed.zip layout HerdCarePackage reads ----
        public byte[] BuildCarePackage(ulong dairyId)
        {
            var herd = Herds[dairyId];
            var dairy = Dairies.First(d => d.Id == dairyId);
            using var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                void Put(string name, object o)
                {
                    using var w = new StreamWriter(zip.CreateEntry(name).Open());
                    w.Write(o as string ?? JsonConvert.SerializeObject(o, Json));
                }
                var cows = herd.Cows.Where(c => !c.Cow.IsDeleted).ToList();
                Put("cows.json", cows.Select(c => new DairyCowIndexElement(c.Cow.Id, c.Cow.CowNumber)
                {
                    CurrentLactation = c.Cow.Lactation,
                    ReproductionCode = (ReproductionCode)c.Cow.ReproductionCode,
                    HerdStatus = (DairyCowHerdStatus)c.Cow.HerdStatus,
                    AnimalType = c.Cow.AnimalType,
                    CowName = c.Cow.CowName,
                    SourceFarmId = c.Cow.SourceFarmId,
                    DisplayCowNumber = c.Cow.DisplayCowNumber ?? c.Cow.CowNumber.ToString(),
                    ControlNumber = c.Cow.ControlNumber,
                    VisibleId = c.Cow.VisibleId,
                    IsoId = c.Cow.IsoId,
                    ElectronicId = c.Cow.ElectronicId
                }));
                Put("rfidIndex.json", cows.Where(c => !string.IsNullOrEmpty(c.Cow.ElectronicId)).GroupBy(c => c.Cow.ElectronicId).ToDictionary(g => g.Key, g => g.First().Cow.Id));
                Put("sires.json", herd.Sires.Where(s => !s.IsDeleted));
                Put("pens.json", herd.Pens);
                Put("zones.json", herd.Zones);
                Put($"{dairyId}.json", Dairy(dairy));
                Put("profile.json", Profile(dairy));
                foreach (var (file, token) in herd.Config) Put(file, token.ToString(Formatting.None));
                foreach (var c in cows)
                {
                    var dir = $"cows/{c.Cow.Id}/";
                    Put(dir + "cow.json", c.Cow);
                    Put(dir + "items.json", c.Items);
                    Put(dir + "events.json", c.Events.OrderByDescending(e => e.EventDate));
                    Put(dir + "testdays.json", c.TestDays.OrderByDescending(t => t.TestDate));
                    Put(dir + "prevlacts.json", c.PrevLacts.OrderBy(l => l.Lactation));
                    if (c.Daily != null) Put(dir + "daily.json", c.Daily);
                }
            }
            return ms.ToArray();
        }

        public DairyDto Dairy(DairyRec d)
        {
            var dto = As<DairyDto>(d);
            dto.ImageUrl = Url(d.ImageUrl);
            return dto;
        }

        public DairyProfileDto Profile(DairyRec d) => new DairyProfileDto
        {
            Id = d.Id, Name = d.Name, Description = d.Description, City = d.Address?.City, StateProvince = d.Address?.StateProvince,
            Country = d.Address?.Country, ImageUrl = Url(d.ImageUrl), IsDiscoverable = d.IsDiscoverable, TimeZone = d.TimeZone, Type = d.Type,
            ProductType = d.DairyProductType, BillingProductType = d.BillingProductType, PhoneNumber = d.Address?.PhoneNumber,
            SupportVendorType = d.SupportVendorType, WebsiteUrl = d.Address?.Url, HerdCodes = d.PrimaryHerdCodes?.ToList() ?? new List<string>()
        };

        public T Summary<T>(DairyRec d) where T : DairySummaryDto, new() => new T
        {
            Id = d.Id, Name = d.Name, Description = d.Description, Type = d.Type, TimeZone = d.TimeZone, IsDiscoverable = d.IsDiscoverable,
            CompanyId = d.CompanyId, FeedingStrategy = d.FeedingStrategy, HerdCodes = d.PrimaryHerdCodes?.ToList() ?? new List<string>(),
            Address = d.Address == null ? null : new AddressSummaryDto { City = d.Address.City, StateProvince = d.Address.StateProvince, Country = d.Address.Country, CountryCode = d.Address.CountryCode }
        };
    }
}
