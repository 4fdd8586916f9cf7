/*
 * Checks that errors raised by the app reach AppCenter and Firebase with the user's context
 * attached. A test makes the shared store or host produce a failure, such as an unknown time zone,
 * a missing herd package or an offline connection. It then looks for new entries in
 * Crashes.Tracked and in the fixture's log. The count of tracked errors is taken first, so
 * Skip(before) only sees errors from the current test. Each change to the store or host is undone
 * in a finally block, so the rest of the collection runs on seeded data.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.ViewModels;
using Xunit;

namespace Dranovex.Tests
{
    /// <summary>
    /// Shares the app fixture, and with it the store and host, with the other "app" test classes.
    /// </summary>
    [Collection("app")]
    public class DiagnosticsTests
    {
        private readonly AppFixture _app;

        public DiagnosticsTests(AppFixture app) => _app = app;

        [Fact]
        public async Task ADairyWithAnUnknownTimeZone_IsReportedToAppCenterWithTheUserContext()
        {
            var dairy = _app.Store.Dairies.Single(d => d.Id == 101);
            var zone = dairy.TimeZone;
            // Errors tracked by earlier tests stay in the list, so this count marks where this
            // test's reports start.
            var before = Crashes.Tracked.Count;
            // A zone name no time-zone database knows, so building the dairy's summary fails.
            dairy.TimeZone = "Mars/Olympus";
            try
            {
                // The dairies list builds a DairySummaryViewModel a dairy; an unknown zone is caught and reported.
                await _app.Start();
                await _app.SignIn("alice@example.com", "Alice#2024");
                var dairies = (DairiesViewModel)await _app.Page("DairiesViewModel");
                await _app.Until(() => dairies.Dairies.Count, n => n > 0);
            }
            finally { dairy.TimeZone = zone; }

            // Polls for the first new report whose message names the bad zone, because the report
            // is made asynchronously while the list loads.
            var error = await _app.Until(() => Crashes.Tracked.Skip(before).FirstOrDefault(e => e.Exception.Message.Contains("Mars/Olympus")), e => e != null);
            Assert.Equal("alice@example.com", error.Properties["User Email"]);
            // The seeded user has Id 1, and the property holds it as a string.
            Assert.Equal("1", error.Properties["User Id"]);
            Assert.Equal("Online", error.Properties["Connection"]);
            Assert.Equal("Production", error.Properties["Environment"]);
            // The same report is also written to the log with the "[appcenter] " prefix and its
            // properties in "Key = value" form.
            Assert.Contains(_app.Logged, l => l.StartsWith("[appcenter] ") && l.Contains("Mars/Olympus") && l.Contains("User Email = alice@example.com"));
        }

        [Fact]
        public async Task ADairyWhoseHerdCannotBeLoaded_IsReportedToAppCenterAndFirebase()
        {
            var herds = _app.Store.Herds;
            var herd = herds[101];
            var before = Crashes.Tracked.Count;
            // Removes herd 101 from the backend. Putting it back under the same key in finally
            // restores the store for later tests.
            herds.Remove(101);
            try
            {
                await _app.Start();
                await _app.SignIn("alice@example.com", "Alice#2024");
                var dairies = (DairiesViewModel)await _app.Page("DairiesViewModel");
                var row = await _app.Until(() => dairies.Dairies.ToList().FindIndex(d => d.Summary.Id == 101), i => i >= 0);
                await _app.Host.Tap("SelectDairyCommand", $"@Dairies[{row}]");

                // Without its herd package the dairy has no cows, and opening it fails on the first one.
                var error = await _app.Until(() => Crashes.Tracked.Skip(before).FirstOrDefault(), e => e != null);
                Assert.IsType<InvalidOperationException>(error.Exception);
                Assert.Equal("alice@example.com", error.Properties["User Email"]);
                // Firebase gets its own log line, with properties written as "Key=value" with no
                // spaces.
                var logged = await _app.Until(() => _app.Logged.FirstOrDefault(l => l.StartsWith("[firebase] exception InvalidOperationException")), l => l != null);
                Assert.Contains("User Email=alice@example.com", logged);
                Assert.Contains("Connection=Online", logged);
            }
            finally { herds[101] = herd; }
        }

        [Fact]
        public async Task PendoHelper_ReportsTheRootCauseWithTheConnection_AndCrashesCarryTheEnvironmentFile()
        {
            await _app.Start();
            // Turned offline, so the report's Connection property reads "Offline"; finally turns
            // it back on.
            _app.Host.Online(false);
            try
            {
                var before = Crashes.Tracked.Count;
                // Wraps a TimeoutException in an AggregateException. The report holds the inner
                // exception, the root cause, and not the wrapper.
                PendoHelper.Instance.ProcessException(new AggregateException(new TimeoutException("slow")));
                // Single is used with no polling, so the report is made during ProcessException
                // and exactly one is made.
                var error = Crashes.Tracked.Skip(before).Single();
                Assert.IsType<TimeoutException>(error.Exception);
                Assert.Equal("Offline", error.Properties["Connection"]);
                // The report carries the same property keys that DiagnosticsHelper gives as its
                // exception info.
                Assert.Equal(DiagnosticsHelper.Instance.GetExceptionInfo().Keys, error.Properties.Keys);
            }
            finally { _app.Host.Online(true); }

            // The attachment callback, called with a fresh report, gives one text file naming the
            // environment.
            var attachment = Assert.Single(Crashes.GetErrorAttachments(new ErrorReport(new Exception())));
            Assert.Equal("error.txt", attachment.FileName);
            Assert.Equal("Environment: Production", attachment.Text);
        }
    }
}
