/*
 * Runs Android-side checks inside the shared "app" fixture: how the text converters build spans,
 * whether the IoC container can resolve every interface it claims to, and whether navigating to
 * the dairy tabs with the clearing flag leaves a single activity. Each test first awaits the
 * fixture's Start, so the platform and container are ready before anything is resolved, converted
 * or navigated.
 */
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Text;
using Android.Text.Style;
using Dranovex.Mobile.Android.Converters;
using Xunit;

namespace Dranovex.Tests
{
    /// <summary>
    /// The "app" collection makes xUnit share one AppFixture with the other classes in that
    /// collection and run them one at a time, since they all drive the same running app and the
    /// same Activity list.
    /// </summary>
    [Collection("app")]
    public class AndroidTests
    {
        private readonly AppFixture _app;

        public AndroidTests(AppFixture app) => _app = app;

        /// <summary>
        /// Calls through the MvvmCross IMvxValueConverter interface, the entry point bindings use,
        /// with invariant culture; the cast assumes the converter returns a SpannableString.
        /// </summary>
        private static SpannableString Convert(object converter, string value, object parameter) =>
            (SpannableString)((MvvmCross.Converters.IMvxValueConverter)converter).Convert(value, typeof(SpannableString), parameter, CultureInfo.InvariantCulture);

        [Fact]
        public async Task Converters_HighlightTheSearchAndFormatByTheirParameter()
        {
            await _app.Start();

            // "23" sits at index 1 of "1234", so the bold StyleSpan must run from 1 to 3, with the
            // end exclusive.
            var found = Convert(new CowSearchResultConverter(), "1234", "23");
            Assert.Contains(found.Spans, s => s.Span is StyleSpan && s.Start == 1 && s.End == 3);
            // Blank input comes back as a "-" placeholder rather than as empty text.
            Assert.Equal("-", Convert(new CowSearchResultConverter(), " ", "23").ToString());
            // Search text is matched as typed, not as a pattern.
            Assert.Empty(Convert(new CowSearchResultConverter(), "1234", "(").Spans);

            // In TwoLines mode the first line "Cow 12" (six characters, 0 to 5) is bolded, and the
            // relative size span starts at 6, the newline, to cover the second line.
            var twoLines = Convert(new StringToFormattedTextConverter(), "Cow 12\nPen 3", "TwoLines");
            Assert.Contains(twoLines.Spans, s => s.Span is StyleSpan && s.Start == 0 && s.End == 6);
            Assert.Contains(twoLines.Spans, s => s.Span is RelativeSizeSpan && s.Start == 6);
            // With no newline, the whole six-character text still gets the bold span.
            Assert.Contains(Convert(new StringToFormattedTextConverter(), "Cow 12", "TwoLines").Spans, s => s.Span is StyleSpan && s.Start == 0 && s.End == 6);
            // An unknown mode parameter leaves the text without any spans.
            Assert.Empty(Convert(new StringToFormattedTextConverter(), "Cow 12", "NoSuchMode").Spans);
        }

        [Fact]
        public async Task Setup_RegistersEveryServiceTheAppResolves()
        {
            await _app.Start();
            var container = MvvmCross.Mvx.IoCProvider;
            // The candidates are public interfaces with no open generic parameters, from both the
            // application and domain assemblies, that the container reports it can resolve.
            // Resolve must then return non-null for each one, which catches registrations whose
            // dependencies fail.
            var types = typeof(Dranovex.Mobile.Application.App).Assembly.GetTypes()
                .Concat(typeof(Dranovex.Mobile.Domain.Services.ServiceBase).Assembly.GetTypes())
                // The event rules' parameters are read from the dairy that is open.
                .Where(t => t.IsPublic && t.IsInterface && !t.ContainsGenericParameters && container.CanResolve(t) && t != typeof(Dranovex.Mobile.Domain.EventRules.IEventRuleParams))
                .ToList();

            // Without this floor, a filter that matched almost nothing would let Assert.All pass
            // with nothing checked.
            Assert.True(types.Count > 30);
            Assert.All(types, t => Assert.NotNull(container.Resolve(t)));
        }

        [Fact]
        public async Task Presenter_ClearsTheBackStackWhenTheDairyTabsOpen()
        {
            await _app.Start();
            // Signing in comes first, because the dairy tabs belong to the signed-in part of the
            // app.
            await _app.SignIn("alice@example.com", "Alice#2024");

            var navigation = MvvmCross.Mvx.IoCProvider.Resolve<MvvmCross.Navigation.IMvxNavigationService>();
            // With false, the tabs open on top of the current activity, so two activities are
            // expected.
            await Dranovex.Mobile.Application.Extensions.MvxNavigationServiceExtensions.Navigate<Dranovex.Mobile.Application.ViewModels.DairyTabsViewModel>(navigation, false);
            // Activities are created asynchronously, so the test waits for the count rather than
            // reading it at once.
            await _app.Until(() => Activity.Activities.Count, n => n == 2);

            // With true, the back stack must be cleared, leaving only the DairyTabsView activity.
            await Dranovex.Mobile.Application.Extensions.MvxNavigationServiceExtensions.Navigate<Dranovex.Mobile.Application.ViewModels.DairyTabsViewModel>(navigation, true);
            await _app.Until(() => Activity.Activities.Count, n => n == 1);
            Assert.Equal("DairyTabsView", Activity.Activities.Single().GetType().Name);
        }
    }
}
