// The Android host's part, played on the stand-ins of stubs/: it creates the application context,
// runs 004's Setup (so App starts at its first screen through the project's own presenter) and then
// acts as the user on the screen that is shown. Nothing here replaces project code.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Android.App;
using Android.Bluetooth;
using Android.Net;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;

namespace AndroidHost
{
    public class Host
    {
        public static async Task<Host> StartAsync(Action<string> output)
        {
            global::Android.HostLog.Written += (kind, text) => output($"[{kind}] {text}");
            Xamarin.Essentials.Browser.OpenRequested += uri => output($"[browser] {uri}");
            Microsoft.AppCenter.Crashes.Crashes.ErrorTracked += e => output($"[appcenter] {e}");
            foreach (var activity in Activity.Activities.Reverse()) activity.Finish();
            global::Android.Content.Context.ForgetReceivers();
            global::Android.Views.LayoutResources.Register(typeof(Dranovex.Mobile.Android.Resource), System.IO.Path.Combine(AppContext.BaseDirectory, "Resources"));
            await new Dranovex.Mobile.Android.Setup().Initialize(Application.Context);
            return new Host();
        }

        /// <summary>
        /// The shown view model; on a screen with pages, the page that is shown.
        /// </summary>
        public IMvxViewModel Screen => ((MvxAppCompatViewPresenter)Mvx.IoCProvider.Resolve<IMvxAndroidViewPresenter>()).CurrentViewModel;

        public IMvxViewModel Page => Screen is not IExtendedMvxPageViewModel pages ? null
            : Activity.Top is MvxAppCompatActivity { ViewModel: var shown } && shown == Screen
                ? ((Pager(Activity.Top.Window.Content)?.Adapter as MvxFragmentPagerAdapter)?.PrimaryItem as MvxFragment)?.ViewModel
                : _pages.Screen == Screen ? ((_pages.Pager.Adapter as MvxFragmentPagerAdapter)?.PrimaryItem as MvxFragment)?.ViewModel
                : pages.GetViewModel(pages.CurrentPageIndex);

        // The cow card (004 holds no activity for it) shows its tabs, once one is picked, through 004's pager over the top activity.
        private (IMvxViewModel Screen, Dranovex.Mobile.Android.Utilities.MorpheusViewPager Pager) _pages;

        private static global::AndroidX.ViewPager.Widget.ViewPager Pager(global::Android.Views.View view) =>
            view as global::AndroidX.ViewPager.Widget.ViewPager ?? (view is global::Android.Views.ViewGroup group
                ? Enumerable.Range(0, group.ChildCount).Select(i => Pager(group.GetChildAt(i))).FirstOrDefault(p => p != null)
                : null);

        private object Owner(string member) =>
            new object[] { Page, Screen }.FirstOrDefault(o => o?.GetType().GetProperty(member) != null)
            ?? throw new ArgumentException($"no {member} on the screen");

        public string Describe()
        {
            var text = new StringBuilder();
            foreach (var vm in new object[] { Screen, Page }.Where(v => v != null))
            {
                text.AppendLine($"== {vm.GetType().Name}");
                foreach (var p in vm.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0))
                {
                    object value;
                    try { value = p.GetValue(vm); } catch { continue; }
                    if (value is ICommand) text.AppendLine($"  [{p.Name}]");
                    else if (value is IEnumerable items && value is not string)
                        text.AppendLine($"  {p.Name}: {string.Join(" | ", items.Cast<object>().Take(10).Select(i => Short(i)))}");
                    else if (IsSimple(p.PropertyType))
                        text.AppendLine($"  {p.Name} = {value}");
                }
            }
            if (Activity.Top is { } activity)
                text.AppendLine("== activity " + activity.GetType().Name + ": " + global::Android.HostLog.Describe(activity.Window.Content));
            return text.ToString();
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTimeOffset);
        }

        private static string Short(object item, int depth = 0)
        {
            var properties = item?.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0).ToList();
            var named = properties?.FirstOrDefault(p => p.Name is "Name" or "Title" or "DisplayName" or "CowNumber" or "Label");
            if (named != null) return named.GetValue(item)?.ToString();
            var inner = depth == 0 ? properties?.FirstOrDefault(p => p.Name is "Summary" or "Model" or "User" or "Cow" or "Item") : null;
            return inner != null ? Short(inner.GetValue(item), 1) : item?.ToString();
        }

        public void Set(string property, string value)
        {
            var owner = Owner(property);
            var p = owner.GetType().GetProperty(property);
            p.SetValue(owner, Convert(value, p.PropertyType));
        }

        public async Task Tap(string command, string argument = null)
        {
            var owner = Owner(command);
            var cmd = (ICommand)owner.GetType().GetProperty(command).GetValue(owner);
            object arg = argument;
            if (argument?.StartsWith("@") == true)
            {
                var name = argument.Substring(1, argument.IndexOf('[') - 1);
                var index = int.Parse(argument.Substring(argument.IndexOf('[') + 1).TrimEnd(']'));
                var list = (IEnumerable)Owner(name).GetType().GetProperty(name).GetValue(Owner(name));
                arg = list.Cast<object>().ElementAt(index);
            }
            else if (argument != null && cmd.GetType().IsGenericType)
                arg = Convert(argument, cmd.GetType().GetGenericArguments()[0]);
            if (cmd is IMvxAsyncCommand asyncCommand) await asyncCommand.ExecuteAsync(arg);
            else cmd.Execute(arg);
        }

        public void Tab(int index)
        {
            if (Screen is CowCardViewModel && (Activity.Top as MvxAppCompatActivity)?.ViewModel != Screen && _pages.Screen != Screen)
            {
                (_pages.Pager?.Parent as global::Android.Views.ViewGroup)?.RemoveView(_pages.Pager);
                _pages = (Screen, new Dranovex.Mobile.Android.Utilities.MorpheusViewPager((global::Android.Content.Context)Activity.Top ?? Application.Context));
                Activity.Top?.Window.Content.AddView(_pages.Pager);
                _pages.Pager.PagedViewModel = (IExtendedMvxPageViewModel)Screen;
            }
            ((IExtendedMvxPageViewModel)Screen).CurrentPageIndex = index;
        }

        public Task Back() => Activity.Top is { } activity && activity.GetType().Name.StartsWith(Screen?.GetType().Name.Replace("ViewModel", "View") ?? "-")
            ? Task.Run(activity.OnBackPressed)
            : Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(Screen);

        // Swipes row N of the swipeable list on the shown page (else the screen), as a finger does.
        public void Swipe(int position)
        {
            var root = ((Pager(Activity.Top.Window.Content)?.Adapter as MvxFragmentPagerAdapter)?.PrimaryItem as MvxFragment)?.View ?? Activity.Top.Window.Content;
            (Lists(root).FirstOrDefault(l => l.TouchHelper != null) ?? throw new ArgumentException("no swipeable list on the screen")).TouchHelper.Swipe(position, global::AndroidX.RecyclerView.Widget.ItemTouchHelper.Left);
        }

        private static System.Collections.Generic.IEnumerable<global::AndroidX.RecyclerView.Widget.RecyclerView> Lists(global::Android.Views.View view) =>
            (view is global::AndroidX.RecyclerView.Widget.RecyclerView list ? new[] { list } : Enumerable.Empty<global::AndroidX.RecyclerView.Widget.RecyclerView>())
                .Concat(view is global::Android.Views.ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Lists(group.GetChildAt(i))) : Enumerable.Empty<global::AndroidX.RecyclerView.Widget.RecyclerView>());

        public void Scan(string tag) => BluetoothAdapter.DefaultAdapter.FeedTag(tag);

        public void Online(bool online) => ConnectivityManager.SetOnline(online);

        private static object Convert(string value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type == typeof(string) ? value : type.IsEnum ? Enum.Parse(type, value, true) : System.Convert.ChangeType(value, type);
        }
    }
}
