// Stand-in for the product's backend (not served here): the herd routes the cow card, item edits, add animal,
// batch event entry, embryos, protocols, worklists and today's tasks reach, as the Dranovex.Api.Client classes build them.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json.Linq;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Models;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;
using Dranovex.Models.Reporting;

namespace DranovexApi
{
    // A worklist: its cows by id (their current state is read at each request) and the changes made on it.
    public class WorklistRec : BaseWorklist
    {
        public int Day { get; set; }
        public List<ulong> CowIds { get; set; } = new List<ulong>();
        public int[] DisplayedItems { get; set; }
        public List<HerdChangeDto> Changes { get; set; } = new List<HerdChangeDto>();
        public bool Closed { get; set; }
    }

    // A protocol task; Day is its action day counted from today, so the seed stays current.
    public class TaskRec : AnimalTaskDto
    {
        public int Day { get; set; }
    }

    public partial class Herd
    {
        public static DateTimeOffset Today() => new DateTimeOffset(DateTime.UtcNow.Date, TimeSpan.Zero);

        // The dairy's time zone (its dairy's, set at start): an event day is that day there.
        public string TimeZone { get; set; }
        public TimeZoneInfo Zone => TimeZoneInfo.FindSystemTimeZoneById(TimeZone ?? "UTC");
        public DateTimeOffset Day(DateTime day) => new DateTimeOffset(day.Date, Zone.GetUtcOffset(day.Date));

        public void Rebase(DateTimeOffset today)
        {
            // A seeded event's (and test's) day is that day in the dairy's time zone, as an entered one's is.
            foreach (var ev in Cows.SelectMany(c => c.Events).Where(e => e.EventDate != default)) ev.EventDate = Day(ev.EventDate.DateTime);
            foreach (var t in Cows.SelectMany(c => c.TestDays)) t.TestDate = Day(t.TestDate.DateTime);
            // So are her own days, her previous lactations', her daily milk's and the embryos'.
            DateTimeOffset? D(DateTimeOffset? d) => d == null ? null : Day(d.Value.DateTime);
            foreach (var c in Cows)
            {
                var cow = c.Cow;
                (cow.BirthDate, cow.FreshDate, cow.ConceptionDate, cow.DryDate, cow.HeatDate, cow.PregOpenDate, cow.ProjectedCalving) =
                    (D(cow.BirthDate), D(cow.FreshDate), D(cow.ConceptionDate), D(cow.DryDate), D(cow.HeatDate), D(cow.PregOpenDate), D(cow.ProjectedCalving));
                foreach (var p in c.PrevLacts) (p.FreshDate, p.ConceptionDate, p.CalvingDate, p.DryDate) = (D(p.FreshDate), D(p.ConceptionDate), D(p.CalvingDate), D(p.DryDate));
                foreach (var m in c.Daily?.DailyMilk ?? new List<CowDailyMilkDto>()) m.Date = D(m.Date);
                Count(c);
            }
            foreach (var e in Embryos) (e.TransferDate, e.FrozenDate) = (D(e.TransferDate), D(e.FrozenDate));
            foreach (var w in Worklists) { w.ListDate = w.CreatedAt = today.AddDays(w.Day).AddHours(6); w.DairyId = DairyId; }
            foreach (var t in Tasks)
            {
                t.ActionDate = today.AddDays(t.Day).AddHours(12);
                t.CreatedAt = t.ActionDate.AddDays(-t.DayNumber);
                if (t.ActionStatus == ActionStatus.Completed) t.CompletedAt ??= today.AddHours(7);
                t.DairyId = DairyId;
                // The protocol's event starts the plan: it falls on the plan's day 0.
                if (Cows.SelectMany(c => c.Events).FirstOrDefault(e => e.Id == t.CowEventId) is { } ev) ev.EventDate = ev.CreatedAt = t.CreatedAt;
            }
            // A heartbeat keeps the date its seed gives it (valid as of that date unless the seed says otherwise); an undated one came in at start.
            foreach (var b in Heartbeats) { if (b.HeartbeatDate == default) b.HeartbeatDate = Store.Now(); b.ValidAsOf ??= b.HeartbeatDate; }
        }

        // Her days as of today in the dairy's zone: since her last HEAT or BRED, and carrying the calf she conceived while she is pregnant.
        public void Count(CowRec c)
        {
            var zone = Zone;
            int Since(DateTimeOffset d) => (TimeZoneInfo.ConvertTime(Store.Now(), zone).Date - TimeZoneInfo.ConvertTime(d, zone).Date).Days;
            var heat = c.Events.Where(e => e.StandardEventCode is StandardEventCode.HEAT or StandardEventCode.BRED).Select(e => (DateTimeOffset?)e.EventDate).Max();
            c.Cow.DaysSinceLastHeat = heat == null ? 0 : Since(heat.Value);
            var pregnant = c.Cow.ReproductionCode == (byte)ReproductionCode.Pregnant || c.Cow.ReproductionCode == (byte)ReproductionCode.Dry && c.Cow.ConceptionDate > c.Cow.FreshDate;
            c.Cow.DaysCarriedCalf = pregnant && c.Cow.ConceptionDate is { } conceived ? Since(conceived) : 0;
        }

        public CowRec Cow(ulong id) => Cows.FirstOrDefault(c => c.Cow.Id == id && !c.Cow.IsDeleted);
        public List<T> Conf<T>(string file) => Config.TryGetValue(file, out var t) ? t.ToObject<List<T>>() : new List<T>();
        public PenSummaryDto PenSummary(PenDto p) => new PenSummaryDto { Id = p.Id, PenNumber = (ushort)p.PenNumber, ZoneId = p.ZoneId, Capacity = (ushort)p.Capacity };
        public ulong NextEventId() => Cows.SelectMany(c => c.Events).Select(e => e.Id).DefaultIfEmpty(1000000UL).Max() + 1;

        public void SetItem(CowRec c, int number, object value, string display = null)
        {
            var item = c.Items.FirstOrDefault(i => i.ItemNumber == number);
            if (item == null)
            {
                var def = Conf<CowItemDefinitionDto>("config/items.json").FirstOrDefault(d => d.ItemNumber == number);
                c.Items.Add(item = new CowItemDto { ItemNumber = number, Name = def?.Name ?? number.ToString(), Type = "String" });
            }
            item.Value = value;
            item.DisplayValue = display ?? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public void MoveTo(CowRec c, PenDto pen)
        {
            c.Cow.PreviousPenNumber = c.Cow.PenNumber;
            c.Cow.PenNumber = (ushort)pen.PenNumber;
            c.Cow.Pen = PenSummary(pen);
            SetItem(c, (int)StandardItemNumber.PEN, pen.PenNumber);
        }

        public DairyCowIdentityDto Identity(CowRec r) => new DairyCowIdentityDto
        {
            DairyCowId = r.Cow.Id, CowNumber = r.Cow.CowNumber, DisplayCowNumber = r.Cow.DisplayCowNumber ?? r.Cow.CowNumber.ToString(), CowName = r.Cow.CowName,
            PenNumber = r.Cow.PenNumber, IsoId = r.Cow.IsoId, CurrentLactation = r.Cow.Lactation, ReproductionCode = r.Cow.ReproductionCode,
            HerdStatus = (DairyCowHerdStatus)r.Cow.HerdStatus, BirthDate = r.Cow.BirthDate, FreshDate = r.Cow.FreshDate, SpeciesType = (int)r.Cow.SpeciesType,
            Breed = r.Cow.Breed, IsMale = r.Cow.IsMale, SourceFarmId = r.Cow.SourceFarmId, AnimalType = r.Cow.AnimalType, AgeInDays = r.Cow.AgeInDays,
            DairyId = DairyId, ZoneId = r.Cow.Pen?.ZoneId ?? 0, ControlNumber = r.Cow.ControlNumber, VisibleId = r.Cow.VisibleId, ElectronicId = r.Cow.ElectronicId
        };

        // Stores one event on its cow, with the effects the cow card and the care package show; the errors keys are the app's.
        public EventChangeResultDto AddEvent(EventChangeDataDto e, ulong userId)
        {
            var result = Store.As<EventChangeResultDto>(e);
            var c = Cow(e.DairyCowId);
            var def = Conf<EventCodeDefinitionDto>("config/events.json").FirstOrDefault(d => d.EventCode == e.EventCode && d.IsEnabled);
            if (c == null) result.Errors["ANIMAL_NOT_FOUND"] = $"No animal {e.DairyCowId} in this herd";
            else if (!c.Cow.IsAlive || c.Cow.HerdStatus != (int)DairyCowHerdStatus.Active) result.Errors["ANIMAL_NOT_ACTIVE"] = $"Cow {c.Cow.CowNumber} is no longer in the herd";
            else if (def == null) result.Errors["EVENT_NOT_DEFINED"] = $"Event code {e.EventCode} is not defined";
            if (result.Errors.Count > 0) return result;
            var items = e.Items ?? new List<ItemChangeDataDto>();
            string Text(ItemChangeDataDto i) => i?.Value is JToken j ? j.ToString() : Convert.ToString(i?.Value, System.Globalization.CultureInfo.InvariantCulture);
            var date = items.Where(i => i.ValueType == ItemValueType.Date || i.ValueType == ItemValueType.DateTime)
                .OrderBy(i => i.ItemNumber != (int)StandardItemNumber.EDAY).Select(i => DateTimeOffset.TryParse(Text(i), out var d) ? i.ValueType == ItemValueType.Date ? Day(d.DateTime) : d : (DateTimeOffset?)null).FirstOrDefault(d => d != null) ?? Store.Now();
            var code = e.StandardEventCode ?? def.StandardEventCode;
            var penItem = items.FirstOrDefault(i => i.ItemNumber == (int)StandardItemNumber.PEN || i.ValueType == ItemValueType.Pen);
            var pen = penItem == null ? null : Pens.FirstOrDefault(p => p.PenNumber.ToString() == Text(penItem) || p.Id.ToString() == Text(penItem));
            if (penItem != null && pen == null) { result.Errors["PEN_NOT_FOUND"] = $"No pen {Text(penItem)}"; return result; }
            if (code == StandardEventCode.MOVE && pen != null && pen.PenNumber == c.Cow.PenNumber) { result.Errors["ANIMAL_ALREADY_IN_PEN"] = $"Cow {c.Cow.CowNumber} is already in pen {pen.PenNumber}"; return result; }
            var embryoItem = items.FirstOrDefault(i => i.ValueType == ItemValueType.Embryo || i.EntryType == ItemEntryType.Embryo);
            var embryo = embryoItem == null ? null : Embryos.FirstOrDefault(x => x.Id.ToString() == Text(embryoItem));
            if (embryoItem != null && (embryo == null || embryo.IsDeleted || embryo.DairyCowId != null || (embryo.IsReserved && embryo.RecipientId != c.Cow.Id)))
            { result.Errors["EVENT_STORAGE_FAILED"] = "The embryo is not available"; return result; }
            var remark = items.FirstOrDefault(i => i.ItemNumber == (int)StandardItemNumber.REM) is { } rem ? Text(rem)
                : string.Join(" ", items.Where(i => i.ValueType == ItemValueType.String || i.ValueType == ItemValueType.Sire || i.EntryType == ItemEntryType.Picklist).Select(Text).Where(t => !string.IsNullOrEmpty(t)));
            switch (code)
            {
                case StandardEventCode.FRESH: c.Cow.Lactation++; c.Cow.FreshDate = date; c.Cow.DaysInMilk = 0; c.Cow.ReproductionCode = (byte)ReproductionCode.Fresh; c.Cow.DryDate = null; c.Cow.TimesBred = 0; break;
                case StandardEventCode.HEAT: c.Cow.HeatDate = date; break;
                case StandardEventCode.BRED: c.Cow.TimesBred++; c.Cow.ReproductionCode = (byte)ReproductionCode.Bred; c.Cow.ConceptionDate = date; break;
                case StandardEventCode.PREG: c.Cow.ReproductionCode = (byte)ReproductionCode.Pregnant; c.Cow.PregOpenDate = date;
                    if (items.FirstOrDefault(i => i.ItemNumber == (int)StandardItemNumber.CDAT) is { } cdat && DateTimeOffset.TryParse(Text(cdat), out var conceived)) c.Cow.ConceptionDate = Day(conceived.DateTime);
                    break;
                case StandardEventCode.OPEN: c.Cow.ReproductionCode = (byte)ReproductionCode.Open; c.Cow.PregOpenDate = date; break;
                case StandardEventCode.DNB: c.Cow.ReproductionCode = (byte)ReproductionCode.DoNotBreed; break;
                case StandardEventCode.DRY: c.Cow.ReproductionCode = (byte)ReproductionCode.Dry; c.Cow.DryDate = date; break;
                case StandardEventCode.SOLD: c.Cow.IsAlive = false; c.Cow.SoldDate = date; c.Cow.HerdStatus = (int)DairyCowHerdStatus.Sold; c.Cow.ReproductionCode = (byte)ReproductionCode.SoldOrDead; break;
                case StandardEventCode.DIED: c.Cow.IsAlive = false; c.Cow.DeathDate = date; c.Cow.HerdStatus = (int)DairyCowHerdStatus.Dead; c.Cow.ReproductionCode = (byte)ReproductionCode.SoldOrDead; break;
            }
            if (pen != null) MoveTo(c, pen);
            if (embryo != null) { embryo.DairyCowId = embryo.RecipientId = c.Cow.Id; embryo.TransferDate = date; embryo.IsReserved = false; }
            SetItem(c, (int)StandardItemNumber.LACT, c.Cow.Lactation);
            SetItem(c, (int)StandardItemNumber.RC, c.Cow.ReproductionCode, ((ReproductionCode)c.Cow.ReproductionCode).ToString());
            var ev = new CowEventDto
            {
                Id = NextEventId(), CreatedAt = Store.Now(), EventDate = date, EventCode = e.EventCode, StandardEventCode = code, Name = def.Name, EventName = def.Name,
                Remark = remark ?? "", Lactation = c.Cow.Lactation, DaysInMilk = c.Cow.FreshDate == null ? 0 : Math.Max(0, (int)(date - c.Cow.FreshDate.Value).TotalDays),
                AgeInDays = c.Cow.BirthDate == null ? 0 : (int)(date - c.Cow.BirthDate.Value).TotalDays, Pen = c.Cow.Pen
            };
            c.Events.Add(ev);
            Count(c);
            var protocol = e.Protocol == null ? null : Conf<ProtocolDefinitionDto>("config/protocols.json").FirstOrDefault(p => p.ProtocolNumber == e.Protocol.ProtocolNumber);
            if (protocol != null)
            {
                ev.EventDetails = new ProtocolEventDetailsDto { ProtocolNumber = protocol.ProtocolNumber, ProtocolName = protocol.Name };
                var planId = Tasks.Select(t => t.ProtocolPlanId ?? 0).DefaultIfEmpty(0UL).Max() + 1;
                var taskId = Tasks.Select(t => t.Id).DefaultIfEmpty(0UL).Max();
                foreach (var d in protocol.Details ?? new List<ProtocolDetailsDefinitionDto>())
                    Tasks.Add(new TaskRec
                    {
                        Id = ++taskId, DairyId = DairyId, DairyCowId = c.Cow.Id, ProtocolPlanId = planId, CowEventId = ev.Id, UserId = e.ResponsibleId == 0 ? userId : e.ResponsibleId,
                        ActionDate = date.AddDays(d.DayNumber), ActionName = d.Note ?? protocol.Name, ActionStatus = ActionStatus.ToDo, CreatedAt = Store.Now(),
                        ActionType = e.Protocol.ActionType == AnimalTaskType.Undefined ? d.ActionType : e.Protocol.ActionType, IsRequired = d.IsRequired,
                        PlanName = protocol.Name, ProtocolNumber = protocol.ProtocolNumber, ProtocolType = protocol.ProtocolType, DayNumber = d.DayNumber,
                        EventCode = e.EventCode, EventName = def.Name, Remark = protocol.RemarkTemplate
                    });
                if (e.Protocol.PenNumber is int pn && Pens.FirstOrDefault(p => p.PenNumber == pn) is { } ppen) MoveTo(c, ppen);
            }
            return result;
        }

        public AnimalTaskDto Task(TaskRec t)
        {
            var dto = Store.As<AnimalTaskDto>(t);
            if (Cow(t.DairyCowId) is { } c)
            {
                dto.CowNumber = c.Cow.CowNumber; dto.DisplayCowNumber = c.Cow.DisplayCowNumber; dto.PenNumber = c.Cow.PenNumber; dto.PenId = c.Cow.Pen?.Id;
                dto.Lactation = c.Cow.Lactation; dto.DaysInMilk = c.Cow.DaysInMilk; dto.Age = c.Cow.Age; dto.TimesBred = c.Cow.TimesBred; dto.DaysCarriedCalf = c.Cow.DaysCarriedCalf; dto.HerdStatus = (DairyCowHerdStatus)c.Cow.HerdStatus;
            }
            return dto;
        }

        // Today's tasks: those due today or before and still to do, and those done today.
        public IEnumerable<TaskRec> TodayTasks() => Tasks.Where(t => !t.IsDeleted && !t.IsCancelled && Cow(t.DairyCowId) != null && t.ActionDate < Today().AddDays(1)
            && (t.ActionStatus == ActionStatus.ToDo || t.CompletedAt >= Today()));

        public HerdWorklistDto Worklist(WorklistRec w) => new HerdWorklistDto
        {
            Id = w.Id, DairyId = DairyId, CreatedAt = w.CreatedAt, UpdatedAt = w.UpdatedAt, ListName = w.ListName, ListDescription = w.ListDescription, ListCommand = w.ListCommand,
            ListType = w.ListType, ListDate = w.ListDate, TodoCount = Status(w).TodoCount, DisplayedItems = w.DisplayedItems,
            ReferencedItems = Conf<CowItemDefinitionDto>("config/items.json").Where(d => w.DisplayedItems?.Contains(d.ItemNumber) == true)
                .Select(d => new WorklistItem { ItemNumber = d.ItemNumber, ItemName = d.Name, ItemType = (int)d.ItemType, ItemDescription = d.Description }).ToList(),
            DairyCows = w.CowIds.Select(Cow).Where(c => c != null).Select(c => new WorklistCowDto
            {
                DairyCowId = c.Cow.Id, CowNumber = c.Cow.CowNumber, DisplayCowNumber = c.Cow.DisplayCowNumber, ControlNumber = c.Cow.ControlNumber, VisibleId = c.Cow.VisibleId,
                ElectronicId = c.Cow.ElectronicId, IsoId = c.Cow.IsoId, CowName = c.Cow.CowName, PenNumber = c.Cow.PenNumber, PenId = c.Cow.Pen?.Id ?? 0,
                HerdStatus = (DairyCowHerdStatus)c.Cow.HerdStatus, Items = c.Items.Where(i => w.DisplayedItems?.Contains(i.ItemNumber) != false).ToList(), Events = new List<EventChangeDataDto>()
            }).ToList()
        };

        public HerdWorklistStatusDto Status(WorklistRec w)
        {
            var live = w.Changes.Where(c => !c.IsDeleted).ToList();
            return new HerdWorklistStatusDto
            {
                // The app reads TodoCount as the list's animals, and the three change counts as one stage each (received, processing, processed).
                Id = w.Id, TodoCount = w.Closed ? 0 : w.CowIds.Count(id => Cow(id) != null),
                OpenChangeCount = live.Count(c => c.ChangeStatus == ChangeStatus.Received), ClosedChangeCount = live.Count(c => c.ChangeStatus == ChangeStatus.Processing),
                DeliveredChangeCount = live.Count(c => c.ChangeStatus == ChangeStatus.Processed), ProcessedChangeCount = live.Count(c => c.ChangeStatus == ChangeStatus.Processed),
                ReceivedChangeCount = live.Count(c => c.ChangeStatus == ChangeStatus.Received), LastChange = live.Select(c => (DateTimeOffset?)(c.UpdatedAt ?? c.CreatedAt)).Max(),
                ListStatus = w.Closed ? WorklistStatus.Processed : live.Count == 0 ? WorklistStatus.Todo : WorklistStatus.Pending
            };
        }
    }

    public static partial class Routes
    {
        static void MapHerd(IEndpointRouteBuilder g, Store s)
        {
            // Runs f on the dairy's herd for a user connected to it; write calls need HerdWrite. A change bumps the care package.
            IResult H(HttpContext c, ulong d, Func<Herd, UserRec, IResult> f, bool write = false) => Authed(s, c, u =>
            {
                if (!u.Dairies.TryGetValue(d, out var a) || a.Status != RequestStatus.Connected || !a.Level.HasFlag(DairyAccessLevel.HerdRead)) return Error(403, 0, "No herd access to this dairy");
                if (write && !a.Level.HasFlag(DairyAccessLevel.HerdWrite)) return Error(403, 0, "No herd write access to this dairy");
                if (!s.Herds.TryGetValue(d, out var h)) return NotFound("Herd");
                var r = f(h, u);
                if (write && r is not IStatusCodeHttpResult { StatusCode: >= 400 }) s.Touch(d);
                return r;
            });
            IResult Cow(HttpContext c, ulong d, ulong id, Func<Herd, CowRec, IResult> f, bool write = false) => H(c, d, (h, u) => h.Cow(id) is { } r ? f(h, r) : NotFound("Cow"), write);
            string Q(HttpRequest r, string k) => r.Query[k].FirstOrDefault();
            List<T> Enums<T>(HttpRequest r, string k) where T : struct => r.Query[k].SelectMany(v => v.Split(',')).Select(v => Enum.TryParse<T>(v, true, out var e) ? (T?)e : null).Where(e => e != null).Select(e => e.Value).ToList();

            // ---- cows ----
            g.MapGet("herd/{d}/cows/nextCowNumber", (HttpContext c, ulong d) => H(c, d, (h, u) => Json(new CowNumberDto(h.Cows.Select(x => x.Cow.CowNumber).DefaultIfEmpty(0).Max() + 1))));
            g.MapGet("herd/{d}/cows/find", (HttpContext c, ulong d) => H(c, d, (h, u) =>
            {
                var r = c.Request;
                var find = Q(r, "Find")?.Trim() ?? "";
                var prop = Enum.TryParse<DairyCowIdentityProperty>(Q(r, "SearchProperty"), true, out var p) ? p : (DairyCowIdentityProperty?)null;
                var statuses = Enums<DairyCowHerdStatus>(r, "statuses");
                var type = Enum.TryParse<AnimalType>(Q(r, "AnimalType"), true, out var at) ? at : (AnimalType?)null;
                var limit = int.TryParse(Q(r, "limit"), out var l) && l > 0 ? l : 50;
                bool Has(string v) => v?.StartsWith(find, StringComparison.OrdinalIgnoreCase) == true;
                bool Match(CowDto x) => find == "" || prop switch
                {
                    DairyCowIdentityProperty.CowNumber => x.CowNumber.ToString() == find || x.DisplayCowNumber == find,
                    DairyCowIdentityProperty.CowName => Has(x.CowName),
                    DairyCowIdentityProperty.ControlNumber => x.ControlNumber?.ToString() == find,
                    DairyCowIdentityProperty.VisibleId => Has(x.VisibleId),
                    DairyCowIdentityProperty.IsoId => Has(x.IsoId),
                    DairyCowIdentityProperty.ElectronicId => x.ElectronicId == find,
                    _ => x.CowNumber.ToString() == find || Has(x.CowName) || Has(x.VisibleId) || Has(x.IsoId) || x.ElectronicId == find
                };
                var found = h.Cows.Where(x => (!x.Cow.IsDeleted || Q(r, "IncludeDeleted") == "True") && (statuses.Count == 0 || statuses.Contains((DairyCowHerdStatus)x.Cow.HerdStatus))
                    && (type == null || x.Cow.AnimalType == type) && Match(x.Cow)).OrderBy(x => x.Cow.CowNumber).ToList();
                return Json(new QueryResultDto<DairyCowIdentityDto> { Items = found.Take(limit).Select(h.Identity).ToList(), PageSize = limit, CurrentPage = 1, TotalItems = found.Count });
            }));
            g.MapGet("herd/{d}/cows/{id}", (HttpContext c, ulong d, ulong id) => Cow(c, d, id, (h, r) => Json(r.Cow)));
            g.MapPost("herd/{d}/cows", async (HttpContext c, ulong d) =>
            {
                var dto = await Body<DairyCowCreateDto>(c);
                return H(c, d, (h, u) =>
                {
                    if (dto == null || dto.CowNumber <= 0) return Error(400, ErrorMessageDto.ErrorCodes.InvalidData, "A cow number is required");
                    if (h.Cows.Any(x => !x.Cow.IsDeleted && x.Cow.IsAlive && x.Cow.CowNumber == dto.CowNumber)) return Error(400, ErrorMessageDto.ErrorCodes.InvalidData, $"Cow number {dto.CowNumber} is already used");
                    var pen = h.Pens.FirstOrDefault(p => p.PenNumber == dto.PenNumber);
                    if (pen == null) return Error(400, ErrorMessageDto.ErrorCodes.InvalidData, $"No pen {dto.PenNumber}");
                    var farm = h.Conf<SourceFarmDto>("config/sourceFarms.json").FirstOrDefault(f => dto.SourceFarmNumber != null && f.SourceFarmNumber == dto.SourceFarmNumber);
                    var today = Store.Now();
                    var cow = new CowDto
                    {
                        Id = h.Cows.Select(x => x.Cow.Id).DefaultIfEmpty(9000UL).Max() + 1, DairyId = d, CreatedAt = today, CowNumber = dto.CowNumber, DisplayCowNumber = dto.CowNumber.ToString(),
                        CowName = dto.CowName, IsoId = dto.IsoId, ElectronicId = dto.ElectronicId, Lactation = dto.Lactation, ReproductionCode = (byte)dto.ReproductionCode, BirthDate = dto.BirthDate,
                        AgeInDays = (int)(today - dto.BirthDate).TotalDays, Age = $"{(int)((today - dto.BirthDate).TotalDays / 365.25)}-{(int)((today - dto.BirthDate).TotalDays % 365.25 / 30.44)}",
                        FreshDate = dto.FreshDate, ConceptionDate = dto.ConceptionDate, DryDate = dto.DryDate, HeatDate = dto.HeatDate, EnrollmentDate = dto.EnrollmentDate ?? today,
                        Breed = dto.Breed, Note = dto.Note, Sire = dto.Sire, ConceptionSire = dto.ConceptionSire, BreedingSire = dto.BreedingSire, SpeciesType = dto.SpeciesType, IsMale = dto.IsMale,
                        IsAlive = true, SourceFarmId = farm?.Id, AnimalType = dto.Lactation > 0 ? AnimalType.Cow : AnimalType.Heifer,
                        DaysInMilk = dto.FreshDate == null || dto.DryDate != null ? 0 : (int)(today - dto.FreshDate.Value).TotalDays
                    };
                    var rec = new CowRec { Cow = cow };
                    h.Cows.Add(rec);
                    h.MoveTo(rec, pen);
                    h.SetItem(rec, (int)StandardItemNumber.ID, cow.CowNumber);
                    if (cow.ElectronicId != null) h.SetItem(rec, 5, cow.ElectronicId);
                    if (cow.CowName != null) h.SetItem(rec, 2012, cow.CowName);
                    h.SetItem(rec, (int)StandardItemNumber.LACT, cow.Lactation);
                    h.SetItem(rec, (int)StandardItemNumber.RC, cow.ReproductionCode, dto.ReproductionCode.ToString());
                    return Json(cow);
                }, true);
            });
            g.MapGet("herd/{d}/cows/{id}/items", (HttpContext c, ulong d, ulong id) => Cow(c, d, id, (h, r) =>
            {
                var ids = c.Request.Query["idList"].SelectMany(v => v.Split(',')).Select(v => int.TryParse(v, out var n) ? n : -1).ToHashSet();
                // The sire picker asks for the pen with the sire option items and reads each item it gets as a sire:
                // a request for sire options is answered with those alone, holding the herd's sires in turn.
                var options = h.Conf<CowItemDefinitionDto>("config/items.json").Where(x => x.ItemValueType == ItemValueType.Sire && x.IsEnabled && ids.Contains(x.ItemNumber)).OrderBy(x => x.ItemNumber).ToList();
                if (options.Count > 0)
                    return Json(new CollectionDto<CowItemDto> { Items = options.Zip(h.Sires.Where(x => !x.IsDeleted && x.IsEnabled), (x, sire) => new CowItemDto { ItemNumber = x.ItemNumber, Name = x.Name, Type = "Sire", Value = sire, DisplayValue = sire.SireDefault }).ToList() });
                return Json(new CollectionDto<CowItemDto> { Items = r.Items.Where(i => ids.Contains(i.ItemNumber)).ToList() });
            }));
            g.MapPut("herd/{d}/cows/{id}/items", async (HttpContext c, ulong d, ulong id) =>
            {
                var dto = await Body<ItemsChangeDataDto>(c);
                return Cow(c, d, id, (h, r) =>
                {
                    var defs = h.Conf<CowItemDefinitionDto>("config/items.json");
                    var entries = h.Conf<ItemEntryDefinitionDto>("config/itemEntryDefinitions.json");
                    var values = new List<(int, string)>();
                    foreach (var i in dto?.Items ?? new List<ItemChangeDataDto>())
                    {
                        var v = i.Value is JToken j ? j.ToString() : Convert.ToString(i.Value, System.Globalization.CultureInfo.InvariantCulture);
                        if (!defs.Any(x => x.ItemNumber == i.ItemNumber && x.IsEnabled)) return Error(400, ErrorMessageDto.ErrorCodes.InvalidData, $"Item {i.ItemNumber} is not defined");
                        if (entries.FirstOrDefault(x => x.ItemNumber == i.ItemNumber)?.IsProtected == true) return Error(400, ErrorMessageDto.ErrorCodes.InvalidData, $"Item {i.ItemNumber} cannot be changed");
                        if (string.IsNullOrEmpty(v) && !i.AllowNull) return Error(400, ErrorMessageDto.ErrorCodes.InvalidData, $"Item {i.ItemNumber} needs a value");
                        var bad = entries.FirstOrDefault(x => x.ItemNumber == i.ItemNumber)?.Constraints switch
                        {
                            IntegerItemConstraintsDto ic => !string.IsNullOrEmpty(v) && (!int.TryParse(v, out var iv) || iv < ic.MinimumIntValue || iv > ic.MaximumIntValue),
                            StringItemConstraintsDto sc => (v?.Length ?? 0) < sc.MinimumStringLength || (v?.Length ?? 0) > sc.MaximumStringLength,
                            _ => false
                        };
                        if (bad) return Error(400, ErrorMessageDto.ErrorCodes.InvalidData, $"{v} is not a valid value for item {i.ItemNumber}");
                        if (i.ItemNumber == (int)StandardItemNumber.PEN && !h.Pens.Any(p => p.PenNumber.ToString() == v)) return Error(400, ErrorMessageDto.ErrorCodes.InvalidData, $"No pen {v}");
                        if (i.ItemNumber == (int)StandardItemNumber.ID && (!int.TryParse(v, out var n) || n <= 0 || h.Cows.Any(x => x != r && x.Cow.IsAlive && x.Cow.CowNumber == n)))
                            return Error(400, ErrorMessageDto.ErrorCodes.InvalidData, $"Cow number {v} is not valid or already used");
                        values.Add((i.ItemNumber, v));
                    }
                    foreach (var (n, v) in values)
                    {
                        if (n == (int)StandardItemNumber.PEN) { h.MoveTo(r, h.Pens.First(p => p.PenNumber.ToString() == v)); continue; }
                        if (n == (int)StandardItemNumber.ID) { r.Cow.CowNumber = int.Parse(v); r.Cow.DisplayCowNumber = v; }
                        if (n == 5) r.Cow.ElectronicId = v;
                        if (n == 2012) r.Cow.CowName = v;
                        h.SetItem(r, n, int.TryParse(v, out var iv) ? iv : v, v);
                    }
                    r.Cow.UpdatedAt = Store.Now();
                    return Json(true);
                }, true);
            });
            g.MapGet("herd/{d}/cows/{id}/events", (HttpContext c, ulong d, ulong id) => Cow(c, d, id, (h, r) =>
            {
                var codes = Enums<StandardEventCode>(c.Request, "eventCodes");
                var lact = int.TryParse(Q(c.Request, "lactation"), out var l) ? l : (int?)null;
                return Json(Page(r.Events.Where(e => (codes.Count == 0 || e.StandardEventCode is { } sc && codes.Contains(sc)) && (lact == null || e.Lactation == lact))
                    .OrderByDescending(e => e.EventDate).ThenByDescending(e => e.Id), c.Request));
            }));
            g.MapGet("herd/{d}/cows/{id}/testdays", (HttpContext c, ulong d, ulong id) => Cow(c, d, id, (h, r) =>
                Json(Page(r.TestDays.Where(t => !int.TryParse(Q(c.Request, "lactation"), out var l) || t.Lactation == l).OrderByDescending(t => t.TestDate), c.Request))));
            g.MapGet("herd/{d}/cows/{id}/prevlacts", (HttpContext c, ulong d, ulong id) => Cow(c, d, id, (h, r) => Json(new CollectionDto<CowPrevLactDto> { Items = r.PrevLacts.OrderBy(p => p.Lactation).ToList() })));
            g.MapGet("herd/{d}/cows/{id}/dailymilk", (HttpContext c, ulong d, ulong id) => Cow(c, d, id, (h, r) => r.Daily != null ? Json(r.Daily) : NotFound("Daily milk")));
            g.MapPut("herd/{d}/cows/{id}/move/{penId}", (HttpContext c, ulong d, ulong id, ulong penId) => Cow(c, d, id, (h, r) =>
            {
                if (h.Pens.FirstOrDefault(p => p.Id == penId) is not { } pen) return NotFound("Pen");
                h.MoveTo(r, pen);
                return Json(true);
            }, true));
            g.MapPost("herd/{d}/cows/events", async (HttpContext c, ulong d) =>
            {
                var dto = await Body<CollectionDto<EventChangeDataDto>>(c);
                return H(c, d, (h, u) =>
                {
                    var batch = new EventChangeBatchDto();
                    foreach (var e in dto?.Items ?? new List<EventChangeDataDto>())
                    {
                        var r = h.AddEvent(e, u.Id);
                        (r.Errors.Count == 0 ? batch.Success : batch.Failure).Add(r);
                    }
                    return Json(batch);
                }, true);
            });

            // ---- embryos ----
            IResult Embryos(HttpContext c, ulong d, bool frozen) => H(c, d, (h, u) =>
            {
                var r = c.Request;
                List<int> Ints(string k) => r.Query[k].Select(v => int.TryParse(v, out var n) ? n : -1).ToList();
                DateTimeOffset? Date(string k) => DateTimeOffset.TryParse(Q(r, k), out var x) ? x : null;
                var (grades, stages, storages, from, to) = (Ints("grade"), Ints("stage"), Ints("storage"), Date("fromTransferDate"), Date("toTransferDate"));
                var list = h.Embryos.Where(e => !e.IsDeleted && e.DairyCowId == null && (e.FrozenDate != null) == frozen
                    && (grades.Count == 0 || grades.Contains(e.Grade)) && (stages.Count == 0 || stages.Contains(e.Stage)) && (storages.Count == 0 || storages.Contains(e.Storage))
                    && (from == null || e.TransferDate >= from) && (to == null || e.TransferDate <= to));
                list = Q(r, "order") == "Ascending" ? list.OrderBy(e => e.TransferDate ?? e.FrozenDate) : list.OrderByDescending(e => e.TransferDate ?? e.FrozenDate);
                return Json(Page(list.Select(e =>
                {
                    var x = Store.As<DairyEmbryoDto>(e);
                    x.Recipient = h.Cow(e.RecipientId) is { } rc ? h.Identity(rc) : null;
                    return x;
                }), r));
            });
            g.MapGet("herd/{d}/embryos/fresh", (HttpContext c, ulong d) => Embryos(c, d, false));
            g.MapGet("herd/{d}/embryos/frozen", (HttpContext c, ulong d) => Embryos(c, d, true));
            g.MapPut("herd/{d}/embryos/reserve", async (HttpContext c, ulong d) =>
            {
                var dto = await Body<EmbryoReservationDto>(c);
                return H(c, d, (h, u) =>
                {
                    var e = h.Embryos.FirstOrDefault(x => x.Id == dto?.EmbryoId && !x.IsDeleted && x.DairyCowId == null);
                    if (e == null) return NotFound("Embryo");
                    if (h.Cow(dto.RecipientId) == null) return NotFound("Recipient");
                    if (e.IsReserved && e.RecipientId != dto.RecipientId) return Error(400, ErrorMessageDto.ErrorCodes.InvalidData, "The embryo is reserved for another animal");
                    (e.IsReserved, e.RecipientId, e.UpdatedAt) = (true, dto.RecipientId, Store.Now());
                    return Json(dto);
                }, true);
            });
            g.MapPut("herd/{d}/embryos/cancel-reserve", async (HttpContext c, ulong d) =>
            {
                var id = await Body<ulong>(c);
                return H(c, d, (h, u) =>
                {
                    if (h.Embryos.FirstOrDefault(x => x.Id == id && x.IsReserved) is not { } e) return NotFound("Reservation");
                    (e.IsReserved, e.RecipientId, e.UpdatedAt) = (false, 0, Store.Now());
                    return Json(true);
                }, true);
            });

            // ---- configuration ----
            g.MapGet("dairies/{d}/config/protocols", (HttpContext c, ulong d) => H(c, d, (h, u) =>
            {
                var all = h.Conf<ProtocolDefinitionDto>("config/protocols.json").OrderBy(p => p.DisplayOrder).ToList();
                var size = int.TryParse(Q(c.Request, "PageSize"), out var ps) && ps > 0 ? ps : 50;
                var page = int.TryParse(Q(c.Request, "Page"), out var p) && p > 1 ? p : 1;
                return Json(new PaginatedResult<ProtocolDefinitionDto> { Items = all.Skip((int)Math.Min(int.MaxValue, (long)(page - 1) * size)).Take(size).ToList(), Page = page, PageSize = size, TotalItems = all.Count });
            }));
            g.MapGet("dairies/{d}/config/vetCodes", (HttpContext c, ulong d) => H(c, d, (h, u) => Json(new CollectionDto<VetCodeDefinitionDto> { Items = h.Conf<VetCodeDefinitionDto>("config/vetCodes.json") })));
            g.MapGet("dairies/{d}/config/sourceFarms", (HttpContext c, ulong d) => H(c, d, (h, u) => Json(new CollectionDto<SourceFarmDto> { Items = h.Conf<SourceFarmDto>("config/sourceFarms.json").Where(f => !f.IsDeleted).ToList() })));
            g.MapGet("dairies/{d}/config/overheadItems", (HttpContext c, ulong d) => H(c, d, (h, u) => h.Config.TryGetValue("config/overheadItems.json", out var t) ? Results.Content(t.ToString(Newtonsoft.Json.Formatting.None), "application/json") : NotFound("Overhead items")));
            g.MapGet("dairies/{d}/config/itemEntryDefinition/{n}", (HttpContext c, ulong d, int n) => H(c, d, (h, u) =>
                h.Conf<JObject>("config/itemEntryDefinitions.json").FirstOrDefault(x => (int?)x["itemNumber"] == n) is { } x ? Results.Content(x.ToString(Newtonsoft.Json.Formatting.None), "application/json") : NotFound("Item entry definition")));
            g.MapGet("dairies/{d}/config/itemEntryDefinitions", (HttpContext c, ulong d) => H(c, d, (h, u) =>
            {
                var ids = c.Request.Query["ids"].Select(v => int.TryParse(v, out var n) ? n : -1).ToHashSet();
                return Results.Content(new JObject { ["items"] = new JArray(h.Conf<JObject>("config/itemEntryDefinitions.json").Where(x => ids.Count == 0 || ids.Contains((int)x["itemNumber"]))) }.ToString(Newtonsoft.Json.Formatting.None), "application/json");
            }));
            g.MapGet("dairies/{d}/heartbeats", (HttpContext c, ulong d) => H(c, d, (h, u) => Json(new CollectionDto<ZoneHeartbeatSummaryDto> { Items = h.Heartbeats })));

            // ---- worklists ----
            IResult List(HttpContext c, ulong d, ulong w, Func<Herd, WorklistRec, UserRec, IResult> f, bool write = false) =>
                H(c, d, (h, u) => h.Worklists.FirstOrDefault(x => x.Id == w) is { } l ? (write && l.Closed ? Error(400, ErrorMessageDto.ErrorCodes.InvalidData, "The list is closed") : f(h, l, u)) : NotFound("Worklist"), write);
            g.MapGet("dairies/{d}/worklists/open/all", (HttpContext c, ulong d) => H(c, d, (h, u) => Json(new CollectionDto<HerdOpenWorklistDto>
            {
                Items = h.Worklists.Where(w => !w.Closed).Select(w =>
                {
                    var st = h.Status(w);
                    var x = Store.As<HerdOpenWorklistDto>(h.Worklist(w));
                    (x.OpenChangeCount, x.ClosedChangeCount, x.DeliveredChangeCount, x.LastChange, x.ListStatus) = (st.OpenChangeCount, st.ClosedChangeCount, st.DeliveredChangeCount, st.LastChange, st.ListStatus);
                    return x;
                }).ToList()
            })));
            g.MapGet("dairies/{d}/worklists/{w}", (HttpContext c, ulong d, ulong w) => List(c, d, w, (h, l, u) => Json(h.Worklist(l))));
            g.MapGet("dairies/{d}/worklists/{w}/status", (HttpContext c, ulong d, ulong w) => List(c, d, w, (h, l, u) => Json(h.Status(l))));
            g.MapGet("dairies/{d}/worklists/{w}/queued", (HttpContext c, ulong d, ulong w) => List(c, d, w, (h, l, u) =>
                Json(new CollectionDto<HerdChangeDto> { Items = l.Changes.Where(x => !x.IsDeleted || Q(c.Request, "includeDeleted") == "True").ToList() })));
            g.MapGet("dairies/{d}/worklists/{w}/pens", (HttpContext c, ulong d, ulong w) => List(c, d, w, (h, l, u) =>
            {
                var pens = l.CowIds.Select(h.Cow).Where(x => x != null).Select(x => x.Cow.PenNumber).ToHashSet();
                return Json(new CollectionDto<PenDto> { Items = h.Pens.Where(p => pens.Contains((ushort)p.PenNumber)).OrderBy(p => p.PenNumber).ToList() });
            }));
            g.MapPost("dairies/{d}/worklists/{w}/changes", async (HttpContext c, ulong d, ulong w) =>
            {
                var dto = await Body<HerdChangeUpsertDto>(c);
                return List(c, d, w, (h, l, u) =>
                {
                    if (dto?.DairyCowId is not { } id || h.Cow(id) is not { } cow) return NotFound("Cow");
                    if (!l.CowIds.Contains(id))
                    {
                        if (!dto.AddAnimalToList) return Error(400, ErrorMessageDto.ErrorCodes.InvalidData, $"Cow {cow.Cow.CowNumber} is not on this list");
                        l.CowIds.Add(id);
                    }
                    foreach (var old in l.Changes.Where(x => x.DairyCowId == id && !x.IsDeleted)) (old.IsDeleted, old.UpdatedAt) = (true, Store.Now());
                    var pen = h.Pens.FirstOrDefault(p => p.Id == (dto.PenId ?? cow.Cow.Pen?.Id));
                    var change = new HerdChangeDto
                    {
                        Id = h.Worklists.SelectMany(x => x.Changes).Select(x => x.Id).DefaultIfEmpty(0UL).Max() + 1, CreatedAt = dto.CreatedAt, HerdWorklistId = l.Id, UserId = u.Id,
                        User = new MinimalUserIdentityDto { Id = u.Id, FirstName = u.FirstName, LastName = u.LastName, Email = u.Email }, ResponsibleId = dto.ResponsibleId == 0 ? u.Id : dto.ResponsibleId,
                        DairyId = d, DairyCowId = id, IdentificationType = dto.IdentificationType, ChangeStatus = ChangeStatus.Received, ChangeType = dto.ChangeType,
                        ChangeData = dto.ChangeData is JToken j ? j.ToString(Newtonsoft.Json.Formatting.None) : dto.ChangeData?.ToString(), PenId = pen?.Id, Pen = pen
                    };
                    l.Changes.Add(change);
                    l.UpdatedAt = Store.Now();
                    return Json(change);
                }, true);
            });
            g.MapPut("dairies/{d}/worklists/{w}/changes/{id}", async (HttpContext c, ulong d, ulong w, ulong id) =>
            {
                var dto = await Body<HerdChangeUpdateDto>(c);
                return List(c, d, w, (h, l, u) =>
                {
                    if (l.Changes.FirstOrDefault(x => x.Id == id && !x.IsDeleted) is not { } ch || dto == null) return NotFound("Change");
                    (ch.ResponsibleId, ch.PenId, ch.IdentificationType, ch.ChangeType, ch.UpdatedAt) = (dto.ResponsibleId == 0 ? ch.ResponsibleId : dto.ResponsibleId, dto.PenId ?? ch.PenId, dto.IdentificationType, (int)dto.ChangeType, Store.Now());
                    ch.Pen = h.Pens.FirstOrDefault(p => p.Id == ch.PenId);
                    if (dto.ChangeData != null) ch.ChangeData = dto.ChangeData is JToken j ? j.ToString(Newtonsoft.Json.Formatting.None) : dto.ChangeData.ToString();
                    return Json(true);
                }, true);
            });
            g.MapDelete("dairies/{d}/worklists/{w}/changes/{id}", (HttpContext c, ulong d, ulong w, ulong id) => List(c, d, w, (h, l, u) =>
            {
                if (l.Changes.FirstOrDefault(x => x.Id == id && !x.IsDeleted) is not { } ch) return NotFound("Change");
                (ch.IsDeleted, ch.UpdatedAt) = (true, Store.Now());
                return Json(true);
            }, true));
            // Closing processes the list's changes: the events they carry are stored on their cows.
            g.MapPut("dairies/{d}/worklists/{w}/all/changes", (HttpContext c, ulong d, ulong w) => List(c, d, w, (h, l, u) =>
            {
                foreach (var ch in l.Changes.Where(x => !x.IsDeleted && x.ChangeStatus != ChangeStatus.Processed))
                {
                    var data = string.IsNullOrEmpty(ch.ChangeData) ? null : (JToken.Parse(ch.ChangeData) is var t && t.Type == JTokenType.String ? JToken.Parse((string)t) : t);
                    foreach (var ev in (data as JContainer)?.DescendantsAndSelf().OfType<JObject>().Where(o => o.Properties().Any(p => p.Name.Equals("eventCode", StringComparison.OrdinalIgnoreCase))) ?? Enumerable.Empty<JObject>())
                    {
                        var e = ev.ToObject<EventChangeDataDto>();
                        if (e.DairyCowId == 0) e.DairyCowId = ch.DairyCowId ?? 0;
                        if (e.ResponsibleId == 0) e.ResponsibleId = ch.ResponsibleId;
                        h.AddEvent(e, u.Id);
                    }
                    (ch.ChangeStatus, ch.UpdatedAt) = (ChangeStatus.Processed, Store.Now());
                }
                (l.Closed, l.UpdatedAt) = (true, Store.Now());
                return Json(true);
            }, true));

            // ---- today's tasks ----
            g.MapGet("dairies/{d}/compliance/summary", (HttpContext c, ulong d) => H(c, d, (h, u) =>
            {
                var all = h.TodayTasks().ToList();
                var today = Herd.Today();
                int N(Func<TaskRec, bool> f) => all.Count(f);
                // Done, as the app counts it, is completed or skipped.
                bool Done(TaskRec t) => t.ActionStatus == ActionStatus.Completed || t.ActionStatus == ActionStatus.Skipped;
                bool Completed(TaskRec t) => t.ActionStatus == ActionStatus.Completed;
                bool Over(TaskRec t) => t.ActionDate < today;
                return Json(new HerdOpenTasksDto
                {
                    TotalTasks = all.Count, TodoTasks = N(t => !Done(t)), DoneTasks = N(Done), CompletedTasks = N(Completed), CurrentTasks = N(t => !Over(t)), CurrentTodoTasks = N(t => !Over(t) && !Done(t)),
                    CurrentDoneTasks = N(t => !Over(t) && Done(t)), CurrentCompletedTasks = N(t => !Over(t) && Completed(t)), OverdueTodoTasks = N(t => Over(t) && !Done(t)), OverdueCompletedTasks = N(t => Over(t) && Completed(t)),
                    RequiredTodoTasks = N(t => t.IsRequired && !Done(t)), RequiredDoneTasks = N(t => t.IsRequired && Done(t)), NonRequiredTodoTasks = N(t => !t.IsRequired && !Done(t)), NonRequiredDoneTasks = N(t => !t.IsRequired && Done(t)),
                    CurrentRequiredTodoTasks = N(t => !Over(t) && t.IsRequired && !Done(t)), OverdueRequiredTodoTasks = N(t => Over(t) && t.IsRequired && !Done(t)),
                    CurrentRequiredDoneTasks = N(t => !Over(t) && t.IsRequired && Done(t)), OverdueRequiredDoneTasks = N(t => Over(t) && t.IsRequired && Done(t)),
                    CurrentNonRequiredTodoTasks = N(t => !Over(t) && !t.IsRequired && !Done(t)), OverdueNonRequiredTodoTasks = N(t => Over(t) && !t.IsRequired && !Done(t)),
                    CurrentNonRequiredDoneTasks = N(t => !Over(t) && !t.IsRequired && Done(t)), OverdueNonRequiredDoneTasks = N(t => Over(t) && !t.IsRequired && Done(t)),
                    WrongPenDoneTasks = N(t => Done(t) && t.IsWrongPen), UpcomingTasks = h.Tasks.Count(t => !t.IsDeleted && !t.IsCancelled && t.ActionDate >= today.AddDays(1))
                });
            }));
            g.MapGet("dairies/{d}/protocols/tasks/today", (HttpContext c, ulong d) => H(c, d, (h, u) =>
            {
                var r = c.Request;
                var statuses = Enums<ActionStatus>(r, "actionStatus");
                var cows = r.Query["DairyCowIds"].Select(v => ulong.TryParse(v, out var n) ? n : 0).ToHashSet();
                var overdue = Enum.TryParse<OverdueFilter>(Q(r, "Overdue"), true, out var o) ? o : OverdueFilter.IncludeOverdue;
                var type = Enum.TryParse<AnimalTaskType>(Q(r, "ActionType"), true, out var at) ? at : (AnimalTaskType?)null;
                var today = Herd.Today();
                var tasks = h.TodayTasks().Select(h.Task).Where(t => (statuses.Count == 0 || statuses.Contains(t.ActionStatus)) && (cows.Count == 0 || cows.Contains(t.DairyCowId))
                    && (overdue == OverdueFilter.IncludeOverdue || (overdue == OverdueFilter.OnlyOverdue) == (t.ActionDate < today)) && (type == null || t.ActionType == type)
                    && (Q(r, "ProtocolNumber") is not { } pn || t.ProtocolNumber?.ToString() == pn) && (Q(r, "ResponsibleId") is not { } rid || t.UserId?.ToString() == rid)
                    && (Q(r, "TaskName") is not { } tn || t.ActionName == tn) && (Q(r, "PenNumber") is not { } pen || t.PenNumber?.ToString() == pen))
                    .OrderBy(t => t.PenNumber).ThenBy(t => t.CowNumber).ThenBy(t => t.ActionDate).ToList();
                var page = Page(tasks, r);
                var users = tasks.Select(t => t.UserId).Distinct().Select(id => s.Users.FirstOrDefault(x => x.Id == id)).Where(x => x != null);
                return Json(new AnimalTaskQueryResultWithCountsDto
                {
                    Items = page.Items, PageSize = page.PageSize, CurrentPage = page.CurrentPage, TotalItems = page.TotalItems,
                    EventCodes = tasks.Where(t => t.EventCode != null).Select(t => (byte)t.EventCode).Distinct().ToList(),
                    PenNumbers = tasks.Where(t => t.PenNumber != null).Select(t => t.PenNumber.Value).Distinct().OrderBy(p => p).ToList(),
                    ProtocolPlans = tasks.Where(t => t.ProtocolPlanId != null).GroupBy(t => t.ProtocolPlanId).Select(g => new AnimalTaskProtocolDto { Id = g.Key.Value, ProtocolNumber = (ushort)(g.First().ProtocolNumber ?? 0), ProtocolName = g.First().PlanName }).ToList(),
                    Responsibles = users.Select(x => new AnimalTaskResponsibleDto { Id = x.Id, FirstName = x.FirstName, LastName = x.LastName, AvatarUrl = s.Url(x.AvatarUrl) }).ToList(),
                    DoneCount = tasks.Count(t => t.ActionStatus == ActionStatus.Completed), ToDoCount = tasks.Count(t => t.ActionStatus == ActionStatus.ToDo),
                    OverdueCount = tasks.Count(t => t.ActionStatus == ActionStatus.ToDo && t.ActionDate < today)
                });
            }));
            g.MapPut("dairies/{d}/tasks/{id}", async (HttpContext c, ulong d, ulong id) =>
            {
                var dto = await Body<AnimalTaskUpdateDto>(c);
                return H(c, d, (h, u) =>
                {
                    if (h.Tasks.FirstOrDefault(t => t.Id == id && !t.IsDeleted) is not { } t || dto == null) return NotFound("Task");
                    if (dto.ActionStatus is { } st) { t.ActionStatus = st; t.CompletedAt = st == ActionStatus.Completed || st == ActionStatus.Skipped ? Store.Now() : null; }
                    t.ActionType = dto.ActionType ?? t.ActionType;
                    t.IdentificationType = dto.IdentificationType ?? t.IdentificationType;
                    t.IsWrongPen = dto.IsWrongPen ?? t.IsWrongPen;
                    t.IsDeleted = dto.IsDeleted ?? t.IsDeleted;
                    t.IsRequired = dto.IsRequired ?? t.IsRequired;
                    t.IsCancelled = dto.IsCancelled ?? t.IsCancelled;
                    t.UpdatedAt = Store.Now();
                    return Json(h.Task(t));
                }, true);
            });
        }
    }
}
