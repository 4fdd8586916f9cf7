// Stand-in for the product's backend (not served here): the routes, as the Dranovex.Api.Client classes build them
// (Clients/*.cs through IRestClient), relative to the API base path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Net.Http.Headers;
using Newtonsoft.Json;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Auth;
using Dranovex.Api.Shared.Models.Messages;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops;
using E = Dranovex.Api.Shared.Models.ErrorMessageDto.ErrorCodes;

namespace DranovexApi
{
    public static partial class Routes
    {
        public static IResult Json(object o, int status = 200) => Results.Content(JsonConvert.SerializeObject(o, Store.Json), "application/json", null, status);
        public static IResult Error(int status, int code, string text) => Json(new ErrorMessageDto(code, text), status);
        static IResult NotFound(string what) => Error(404, 0, what + " not found");

        static async Task<T> Body<T>(HttpContext c)
        {
            using var reader = new StreamReader(c.Request.Body);
            try { return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync()); }
            catch (JsonException) { return default; }
        }

        // Runs f for the user the bearer token names (one request at a time); 401 without a valid token.
        static IResult Authed(Store s, HttpContext c, Func<UserRec, IResult> f, bool pendingOk = false)
        {
            lock (s)
            {
                var (user, pending) = s.ReadToken(c.Request.Headers.Authorization);
                if (user == null || (pending && !pendingOk)) return Error(401, E.InvalidLoginToken, "Invalid or expired token");
                return f(user);
            }
        }

        static QueryResultDto<T> Page<T>(IEnumerable<T> all, HttpRequest r)
        {
            var list = all.ToList();
            var size = int.TryParse(r.Query["pageSize"], out var ps) && ps > 0 ? ps : 50;
            var page = int.TryParse(r.Query["page"], out var p) && p > 1 ? p : 1;
            return new QueryResultDto<T> { Items = list.Skip((int)Math.Min(int.MaxValue, (long)(page - 1) * size)).Take(size).ToList(), PageSize = size, CurrentPage = page, TotalItems = list.Count };
        }

        static IEnumerable<DairyRec> Filter(IEnumerable<DairyRec> dairies, HttpRequest r)
        {
            var find = ((string)r.Query["find"])?.Trim();
            var type = long.TryParse(r.Query["productType"], out var t) ? t : 0;
            return dairies.Where(d => !d.IsDeleted && (type == 0 || ((long)d.DairyProductType & type) != 0)
                && (string.IsNullOrEmpty(find) || d.Name.Contains(find, StringComparison.OrdinalIgnoreCase) || d.PrimaryHerdCodes?.Contains(find) == true));
        }

        public static void Map(IEndpointRouteBuilder g, Store s)
        {
            // ---- auth ----
            g.MapPost("auth/login", async (HttpContext c) =>
            {
                var cred = await Body<LoginCredentialsDto>(c);
                lock (s)
                {
                    var user = s.UserByEmail(cred?.Username);
                    return user?.Password != null && user.Password == cred.Password
                        ? Json(new LoginTokenDto { Token = s.IssueToken(user), Attempts = 1, SignInResults = "Succeeded" })
                        : Error(401, E.InvalidUserOrPassword, "Invalid user or password");
                }
            });
            g.MapPost("auth/refresh", (HttpContext c) => Authed(s, c, u => Json(new LoginTokenDto { Token = s.IssueToken(u) }), true));
            g.MapPost("auth/logout", (HttpContext c) => Authed(s, c, u => Results.Ok(), true));
            g.MapPost("auth/signup", async (HttpContext c) =>
            {
                var email = (await Body<RegisterUserDto>(c))?.Email?.Trim();
                lock (s)
                {
                    if (string.IsNullOrEmpty(email) || !email.Contains('@')) return Error(400, E.InvalidData, "A valid e-mail is required");
                    if (s.UserByEmail(email) != null) return Error(400, E.RegistrationFailed, "This e-mail is already registered");
                    s.Users.Add(new UserRec { Id = s.Users.Max(u => u.Id) + 1, Email = email, CreatedAt = DateTimeOffset.UtcNow });
                    s.Outbox.Add(new Mail(email, "signup", DateTimeOffset.UtcNow));
                    return Json(new MessageDto("A sign-up e-mail was sent to " + email));
                }
            });
            g.MapPost("auth/password/forgot", async (HttpContext c) =>
            {
                var email = (await Body<ForgotPasswordRequestDto>(c))?.Email;
                lock (s)
                {
                    var user = s.UserByEmail(email);
                    if (user?.Password == null) return Error(400, E.UserInvalidForForgotPassword, "Unknown user");
                    s.Outbox.Add(new Mail(user.Email, "password", DateTimeOffset.UtcNow));
                    return Json(new MessageDto("A password reset e-mail was sent to " + user.Email));
                }
            });

            // ---- agreements ----
            g.MapGet("agreements/{file}", (string file) =>
            {
                var path = Path.Combine(s.SeedDir, "agreements", Path.GetFileName(file));
                return file.EndsWith(".html") && File.Exists(path) ? Results.Content(File.ReadAllText(path), "text/html") : NotFound("Agreement " + file);
            });
            g.MapPost("agreements/accept", async (HttpContext c) =>
            {
                var dto = await Body<AgreementAcceptanceDto>(c);
                return Authed(s, c, u =>
                {
                    if (dto?.IsAgreementAccepted != true) return Error(400, E.InvalidData, "All agreements need to be accepted");
                    u.AgreementPending = false;
                    u.AgreementAcceptedAt = DateTimeOffset.UtcNow;
                    return Json(new LoginTokenDto { Token = s.IssueToken(u) });
                }, true);
            });

            // ---- files, system, feedback ----
            g.MapGet("files/{**path}", (string path) => { lock (s) return s.Files.TryGetValue(path, out var b) ? Results.File(b, path.EndsWith(".png") ? "image/png" : "application/octet-stream") : NotFound("File"); });
            g.MapGet("system/messages", () => { lock (s) return Json(new CollectionDto<SystemMessageDto> { Items = s.Messages.Where(m => !m.IsDeleted && m.EndAt >= DateTimeOffset.UtcNow).ToList() }); });
            g.MapPost("feedbackMessages", async (HttpContext c) =>
            {
                var dto = await Body<FeedbackMessageDto>(c);
                return Authed(s, c, u =>
                {
                    if (string.IsNullOrWhiteSpace(dto?.Content) || dto.Context == null) return Error(400, E.InvalidData, "Feedback needs a context and a content");
                    s.Feedbacks.Add(new Feedback(u.Id, dto, DateTimeOffset.UtcNow));
                    return Results.Ok();
                });
            });

            // ---- my ----
            g.MapGet("my/profile", (HttpContext c) => Authed(s, c, u =>
            {
                var dto = Store.As<UserProfileWithAddressDto>(u);
                dto.AvatarUrl = s.Url(u.AvatarUrl);
                return Json(dto);
            }));
            g.MapGet("my/dairies", (HttpContext c) => Authed(s, c, u => Json(Page(Filter(s.Dairies.Where(d => u.Dairies.ContainsKey(d.Id)), c.Request).Select(d =>
            {
                var dto = s.Summary<MyDairySummaryDto>(d);
                dto.AccessStatus = u.Dairies[d.Id].Status == RequestStatus.Requested ? RequestStatus.Sent : u.Dairies[d.Id].Status;
                dto.AccessRequestEmailSentAt = u.Dairies[d.Id].EmailSentAt;
                dto.ProductType = d.DairyProductType;
                dto.BillingProductType = d.BillingProductType;
                return dto;
            }), c.Request))));
            g.MapDelete("my/dairies/{d}", (HttpContext c, ulong d) => Authed(s, c, u =>
                u.Dairies.TryGetValue(d, out var a) && a.Status == RequestStatus.Connected && u.Dairies.Remove(d) ? Json(true) : NotFound("Dairy access")));
            g.MapPost("my/invites/dairies/{d}/accept", (HttpContext c, ulong d) => Authed(s, c, u =>
            {
                if (!u.Dairies.TryGetValue(d, out var a) || a.Status != RequestStatus.Invited) return NotFound("Invitation");
                a.Status = RequestStatus.Connected;
                return Json(new CollectionDto<UserDairyRoleDto> { Items = { new UserDairyRoleDto { UserId = u.Id, DairyRoleId = a.RoleId, CreatedAt = DateTimeOffset.UtcNow } } });
            }));
            g.MapPost("my/invites/dairies/{d}/decline", (HttpContext c, ulong d) => Authed(s, c, u =>
                u.Dairies.TryGetValue(d, out var a) && a.Status == RequestStatus.Invited && u.Dairies.Remove(d) ? Json(true) : NotFound("Invitation")));
            g.MapPost("my/requests/dairies/{d}/cancel", (HttpContext c, ulong d) => Authed(s, c, u =>
                u.Dairies.TryGetValue(d, out var a) && a.Status == RequestStatus.Requested && u.Dairies.Remove(d) ? Json(true) : NotFound("Access request")));

            // ---- dairies ----
            g.MapGet("dairies/find", (HttpContext c) => Authed(s, c, u => Json(Page(Filter(s.Dairies.Where(d => d.IsDiscoverable), c.Request).Select(d => s.Summary<DairySummaryDto>(d)), c.Request))));
            DairyRec Dairy(ulong id) => s.Dairies.FirstOrDefault(d => d.Id == id && !d.IsDeleted);
            g.MapGet("dairies/{d}", (HttpContext c, ulong d) => Authed(s, c, u => Dairy(d) is { } x && u.Dairies.TryGetValue(d, out var a) && a.Status == RequestStatus.Connected ? Json(s.Dairy(x)) : NotFound("Dairy")));
            g.MapGet("dairies/{d}/profile", (HttpContext c, ulong d) => Authed(s, c, u => Dairy(d) is { } x && (x.IsDiscoverable || u.Dairies.ContainsKey(d)) ? Json(s.Profile(x)) : NotFound("Dairy")));
            g.MapGet("dairies/{d}/features", (HttpContext c, ulong d) => Authed(s, c, u => Dairy(d) is { } x && u.Dairies.TryGetValue(d, out var a) && a.Status == RequestStatus.Connected
                ? Results.Content((x.Features ?? new Newtonsoft.Json.Linq.JObject { ["productType"] = (long)x.DairyProductType }).ToString(Formatting.None), "application/json") : NotFound("Dairy")));
            g.MapPost("dairies/{d}/request", (HttpContext c, ulong d) => Authed(s, c, u =>
            {
                if (Dairy(d) == null) return NotFound("Dairy");
                if (u.Dairies.TryGetValue(d, out var a))
                    return a.Status == RequestStatus.Connected ? Error(400, E.UserAlreadyHasAccessToDairy, "You already have access to this dairy") : Error(400, E.DuplicatedRequest, "There is already a request or invitation for this dairy");
                u.Dairies[d] = new Access { Status = RequestStatus.Requested, EmailSentAt = DateTimeOffset.UtcNow };
                return Results.Ok();
            }));

            // ---- herd care package ----
            IResult Package(HttpContext c, ulong d, Func<Herd, byte[], IResult> f) => Authed(s, c, u =>
                !u.Dairies.TryGetValue(d, out var a) || a.Status != RequestStatus.Connected || !a.Level.HasFlag(DairyAccessLevel.HerdRead) ? Error(403, 0, "No herd access to this dairy")
                : !s.Herds.TryGetValue(d, out var h) ? NotFound("Herd") : f(h, s.BuildCarePackage(d)));
            string ETag(Herd h) => $"\"{h.DairyId}-{h.Version}\"";
            IResult Zip(Herd h, byte[] zip) => Results.File(zip, "application/zip", "Compressed.zip", false, h.LastModified, new EntityTagHeaderValue(ETag(h)));
            g.MapMethods("herd/{d}/carePackage", new[] { "GET", "HEAD" }, (HttpContext c, ulong d) => Package(c, d, Zip));
            g.MapGet("herd/{d}/carePackage/onDemand", (HttpContext c, ulong d) => Package(c, d, Zip));
            g.MapGet("herd/{d}/carePackage/metadata", (HttpContext c, ulong d) => Package(c, d, (h, zip) => Json(new FileMetadataDto
            {
                FileName = "Compressed.zip", PartialFileKey = $"herd/{d}/carePackage", SizeInBytes = zip.Length, LastModified = h.LastModified, ETag = ETag(h)
            })));

            MapHerd(g, s);
        }
    }
}
