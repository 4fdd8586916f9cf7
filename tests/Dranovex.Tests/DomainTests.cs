/*
 * Tests domain services outside the UI by building the MvvmCross container with a test
 * reachability monitor and a REST client that no backend is expected to answer. Session tests feed
 * it unsigned tokens built in place. Queue tests use a random dairy id so rows left in the local
 * store by other runs do not match. Rule and mapper tests call their methods directly with no
 * container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Dranovex.Api.Client;
using Dranovex.Api.Client.RestClient;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.EventRules;
using Dranovex.Mobile.Domain.Extensions;
using Dranovex.Mobile.Domain.LocalStorage;
using Dranovex.Mobile.Domain.Mapper;
using Dranovex.Mobile.Domain.Models;
using Dranovex.Mobile.Domain.Services;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Infrastructure;
using Dranovex.Mobile.Infrastructure.Network;
using Dranovex.Mobile.Infrastructure.Security;
using Dranovex.Mobile.Infrastructure.Settings;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;
using MvvmCross;
using MvvmCross.IoC;
using Plugin.Settings;
using Xunit;
using DataEntry = Dranovex.Models.Herd.DataEntry;

namespace Dranovex.Tests
{
    public class DomainTests
    {
        /// <summary>
        /// Connection state is settable, so a test can switch the app between online and offline
        /// after booting.
        /// </summary>
        private class Reachability : IReachabilityMonitor
        {
            public ConnectionState ConnectionState { get; set; } = ConnectionState.WifiConnection;
            public event EventHandler ReachabilityChanged;
        }

        /// <summary>
        /// Builds a JWT-shaped string whose header and payload are base64url encoded: base64 with
        /// the '=' padding trimmed, '+' turned into '-' and '/' into '_'. Its signature part is
        /// literal text. The payload gives dairy 42 the Edit access level and sets exp in Unix
        /// seconds.
        /// </summary>
        private static string Jwt(string tokenType, DateTimeOffset expires)
        {
            string Part(string json) => Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            var payload = $"{{\"Id\":\"7\",\"TokenType\":\"{tokenType}\",\"exp\":{expires.ToUnixTimeSeconds()},\"UserPermissions\":{{\"DairyPermissions\":{{\"42\":{(ulong)DairyAccessLevel.Edit}}}}}}}";
            return Part("{\"alg\":\"none\"}") + "." + Part(payload) + ".sig";
        }

        /// <summary>
        /// Creates a new container, makes it the global Mvx provider and registers the
        /// infrastructure the domain needs before adding the domain's own registrations. The given
        /// reachability monitor is registered as a singleton, so changes a test makes to it are
        /// seen by every service.
        /// </summary>
        private static IMvxIoCProvider Boot(Reachability reachability)
        {
            var provider = Mvx.IoCProvider = new MvxIoCContainer();
            provider.RegisterType<ILocalSettings>(() => new LocalSettings(CrossSettings.Current));
            provider.RegisterType<IEncryptionService>(() => new EncryptionService());
            provider.RegisterType<ITokenService>(() => new TokenService());
            provider.RegisterSingleton<IReachabilityMonitor>(reachability);
            provider.LazyConstructAndRegisterSingleton<INetworkHelperProxy, NetworkHelperProxy>();
            provider.RegisterType<IImageCache>(() => new ImageCache(provider.Resolve<ILocalSettings>()));
            provider.RegisterType<IRestClient>(() => new RestClient("http://127.0.0.1:9/api/", new HttpClient()));
            provider.LazyConstructAndRegisterSingleton<IMorpheusApiClient>(() =>
                new MorpheusApiClient(provider.Resolve<IRestClient>(), new ClientInformation(ClientType.PlatformAndroid, "1.0")));
            return provider.RegisterDomainDependencies();
        }

        [Fact]
        public void EventRules_RefuseAPregnancyOnAMaleOpenCowAndWarnOnARecentHeat()
        {
            var cow = new Cow { Male = true, ReproductionCode = Dranovex.Mobile.Data.Entities.ReproductionCode.Open, DaysSinceLastHeat = 3 };

            // Null rule parameters are passed, so this PREG check relies only on the cow. The open
            // male gets two errors and a recent-heat warning, while a bred cow 40 days after heat
            // gets no errors.
            var result = EventRuleCheckContext.Validate(StandardEventCode.PREG, cow, null);

            Assert.Equal(new[] { DCRuleKey.AnimalNotBred, DCRuleKey.AnimalMale }, result.Errors);
            Assert.Equal(new[] { DCRuleKey.AnimalRecentlyBred }, result.Warnings);
            Assert.False(EventRuleCheckContext.Validate(StandardEventCode.PREG, new Cow { ReproductionCode = Dranovex.Mobile.Data.Entities.ReproductionCode.Bred, DaysSinceLastHeat = 40 }, null).HasErrors);
        }

        [Fact]
        public async Task Session_ReadsExpiryAndPendingAgreementsFromTheToken()
        {
            var reachability = new Reachability();
            var session = (ISessionManager)Boot(reachability).Resolve(typeof(ISessionManager));
            var raised = false;
            session.AgreementsApprovalRequired += (s, e) => raised = true;

            // An AgreementPending token must raise the approval event as soon as it is set.
            session.SetToken(new MorpheusToken(new TokenService().Decode(Jwt("AgreementPending", DateTimeOffset.Now.AddHours(1)))));
            Assert.True(raised);
            Assert.False(session.IsTokenExpired());
            // Online, pending agreements are not up to date; once reachability is NotReachable,
            // the same call reports them up to date.
            Assert.False(await session.AreAgreementsUpToDate());
            Assert.True(session.Token.Permissions.HasAccess(42, DairyAccessLevels.Edit));
            reachability.ConnectionState = ConnectionState.NotReachable;
            Assert.True(await session.AreAgreementsUpToDate());

            // A Login token that expired a minute ago is reported expired.
            session.SetToken(new MorpheusToken(new TokenService().Decode(Jwt("Login", DateTimeOffset.Now.AddMinutes(-1)))));
            Assert.True(session.IsTokenExpired());
        }

        [Fact]
        public async Task BatchEntry_KeepsQueuedEventsWhileOffline()
        {
            var reachability = new Reachability { ConnectionState = ConnectionState.NotReachable };
            var batch = (IBatchEntryService)Boot(reachability).Resolve(typeof(IBatchEntryService));
            // A random dairy id keeps this queue entry apart from rows other runs left in the
            // local store.
            var dairyId = (ulong)new Random().Next(1, int.MaxValue);
            var id = batch.QueueEventChange(new EventChangeData { DairyId = dairyId, UserId = 1, EventCode = 5, Status = Dranovex.Mobile.Data.Entities.ChangeStatus.Valid, ReadyToProcess = true, Items = new List<ItemChangeData>() });

            // Processing offline reports Processed, yet the queued change is still stored for a
            // later pass.
            var (status, _) = await batch.ProcessChangeQueueById(5, dairyId, 1, id);

            Assert.Equal(ProcessChangesStatus.Processed, status);
            Assert.Single(batch.GetEventChanges(5, dairyId, 1));
        }

        // Boots the domain with an expired session that can't be renewed, as no backend answers here.
        private static IMvxIoCProvider BootWithoutASession()
        {
            var provider = Boot(new Reachability());
            ((ISessionManager)provider.Resolve(typeof(ISessionManager))).SetToken(new MorpheusToken(new TokenService().Decode(Jwt("Login", DateTimeOffset.Now.AddMinutes(-1)))));
            return provider;
        }

        [Fact]
        public async Task WorklistQueue_WithoutASession_FailsTheChangeAndTriesItAgainOnTheNextPass()
        {
            var provider = BootWithoutASession();
            var worklists = (IWorklistService)provider.Resolve(typeof(IWorklistService));
            var db = provider.Resolve<Dranovex.Mobile.Data.Context.LocalDbContext>();
            var dairyId = (ulong)new Random().Next(1, int.MaxValue);
            worklists.QueueWorklistChange(new Dranovex.Mobile.Data.Entities.HerdChangeUpsert { Id = Guid.NewGuid(), DairyId = dairyId, WorklistId = 5, DairyCowId = 7, ResponsibleId = 1, ChangeStatus = Dranovex.Mobile.Data.Entities.ChangeStatus.Queued });

            // The result maps each cow id to whether her change went through; cow 7 fails because
            // there is no session, and her queue row is marked Rejected.
            Assert.False((await worklists.ProcessChangeQueue(dairyId, 5, 1))[7]);
            Assert.Equal(Dranovex.Mobile.Data.Entities.ChangeStatus.Rejected, db.WorklistChangeQueue.FindOne(c => c.DairyId == dairyId).ChangeStatus);
            // The cow is free again, so the dairy's pass tries her change once more.
            await worklists.ProcessChangeQueue(dairyId, 1, true);
            // The dairy-wide pass picks the change up again and, still without a session, leaves
            // it marked Failed.
            Assert.Equal(Dranovex.Mobile.Data.Entities.ChangeStatus.Failed, db.WorklistChangeQueue.FindOne(c => c.DairyId == dairyId).ChangeStatus);
        }

        [Fact]
        public async Task TaskLists_WithoutASession_AreReportedNotLoaded()
        {
            // Each load returns false when there is no session to fetch with.
            var worklists = (IWorklistService)BootWithoutASession().Resolve(typeof(IWorklistService));

            Assert.False(await worklists.FetchList(42, Dranovex.Mobile.Data.Entities.WorklistType.Todo, 0));
            Assert.False(await worklists.LoadResponsibles(42));
            Assert.False(await worklists.LoadProtocolPlans(42));
        }

        [Fact]
        public void Mapper_ReadsCalvesOfAParturitionAndLocksTheLactationOfAFreshEventUnderAProtocol()
        {
            // The same lactation item is mapped for a FRESH event with a protocol and again after
            // the protocol is cleared.
            var fresh = new DataEntry.EventChangeData { EventCode = (int)StandardEventCode.FRESH, Protocol = new DataEntry.ProtocolChangeData() };
            var calf = new DataEntry.ItemChangeData { ItemNumber = (int)ItemType.BirthdayCalf, Value = "{\"CowNumber\":12,\"IsMale\":true}" };
            var lactation = new DataEntry.ItemChangeData { ItemNumber = (int)StandardItemNumber.LACT, Value = 2 };

            // On a parturition event the calf item's JSON string value is read into
            // CalfChangeData.
            var calfItem = calf.ToItemChangeData(new DataEntry.EventChangeData { EventCode = (int)StandardEventCode.Parturition });
            Assert.Equal(12, Assert.IsType<CalfChangeData>(calfItem.Value).CowNumber);
            // A protocol on the FRESH event disables the lactation item; with no protocol it stays
            // editable.
            Assert.False(lactation.ToItemChangeData(fresh).IsEnabled);
            fresh.Protocol = null;
            Assert.True(lactation.ToItemChangeData(fresh).IsEnabled);
        }
    }
}
