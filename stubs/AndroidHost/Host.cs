// The Android host's part, played on the stand-ins of stubs/: it creates the application context,
// runs Dranovex.Mobile.Android's Setup (so App starts at its first screen through the project's own presenter) and then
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
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Application.ViewModels.Worklist;
using Dranovex.Mobile.Android.Fragments;

namespace AndroidHost
{
    public class Host
    {
        // The output of the last start. The stand-ins' events are the process's: their listeners are added at the first
        // start and write to the last start's output, as an ended start leaves no listener (added at each start, they
        // wrote each line once for every start so far).
        private static Action<string> _output;

        public static async Task<Host> StartAsync(Action<string> output)
        {
            var listening = _output != null;
            _output = output;
            if (!listening)
            {
                global::Android.HostLog.Written += (kind, text) => _output($"[{kind}] {text}");
                Xamarin.Essentials.Browser.OpenRequested += uri => _output($"[browser] {uri}");
                Microsoft.AppCenter.Crashes.Crashes.ErrorTracked += e => _output($"[appcenter] {e}");
            }
            foreach (var activity in Activity.Activities.Reverse()) activity.Finish();
            global::Android.Content.Context.ForgetReceivers();
            BluetoothAdapter.ForgetSockets();
            // Android makes the app's data folder before the app runs.
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            global::Android.Views.LayoutResources.Register(typeof(Dranovex.Mobile.Android.Resource), System.IO.Path.Combine(AppContext.BaseDirectory, "Resources"));
            await new Dranovex.Mobile.Android.Setup().Initialize(Application.Context);
            var host = new Host();
            var navigation = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            navigation.AfterClose += (sender, e) => host.Drop(e.ViewModel);
            navigation.AfterNavigate += host.AddLists;
            navigation.AfterClose += host.RemoveLists;
            return host;
        }

        // Screens Dranovex.Mobile.Android holds no activity for, with the fragments Dranovex.Mobile.Android has for their lists, tab by tab (null: a tab the
        // screen's own view shows), and the member that holds the tab shown (none: the host keeps it).
        private static readonly System.Collections.Generic.Dictionary<Type, (Type[] Tabs, string Tab)> ListsOf = new()
        {
            [typeof(TasksViewModel)] = (new[] { typeof(TaskToDoFragment), typeof(TaskDoneFragment) }, nameof(TasksViewModel.CurrentTaskTab)),
            [typeof(WorklistAnimalsViewModel)] = (new[] { null, typeof(WorklistDoneAnimalFragment), null }, "NavigationService.CurrentList.ActiveList"),
            [typeof(EmbryoSelectionViewModel)] = (new[] { typeof(FreshInventoryFragment) }, null),
        };

        // The activity Dranovex.Mobile.Android does not hold for such a screen, played by the host: as the screen shows, a window of its own
        // holds the screen's fragments, created with the screen's view model and resumed until the screen closes.
        private sealed class ScreenActivity : PagesWindow
        {
            public ScreenActivity(IMvxViewModel screen, Type[] tabs)
            {
                Screen = screen;
                var container = new global::Android.Widget.FrameLayout(this);
                container.Id = container.GetHashCode();
                SetContentView(container);
                Tabs = tabs.Select(t => t == null ? null : (MvxFragment)Activator.CreateInstance(t)).ToArray();
                var transaction = SupportFragmentManager.BeginTransaction();
                foreach (var tab in Tabs.Where(t => t != null))
                {
                    tab.ViewModel = screen;
                    transaction.Add(container.Id, tab);
                }
                transaction.Commit();
            }

            public IMvxViewModel Screen { get; }
            public MvxFragment[] Tabs { get; }
            public int Tab { get; set; }

            public override void Close()
            {
                var transaction = SupportFragmentManager.BeginTransaction();
                foreach (var tab in Tabs.Where(t => t != null)) transaction.Remove(tab);
                transaction.Commit();
                base.Close();
            }
        }

        private readonly System.Collections.Generic.List<ScreenActivity> _lists = new();

        private void AddLists(object sender, MvvmCross.Navigation.EventArguments.IMvxNavigateEventArgs e)
        {
            if (!ListsOf.TryGetValue(e.ViewModel.GetType(), out var made)) return;
            var lists = new ScreenActivity(e.ViewModel, made.Tabs);
            lock (_lists) _lists.Add(lists);
        }

        private void RemoveLists(object sender, MvvmCross.Navigation.EventArguments.IMvxNavigateEventArgs e)
        {
            ScreenActivity lists;
            lock (_lists) if ((lists = _lists.LastOrDefault(l => l.Screen == e.ViewModel)) == null || !_lists.Remove(lists)) return;
            lists.Close();
        }

        private ScreenActivity ListsShown()
        {
            lock (_lists) return _lists.LastOrDefault(l => l.Screen == Screen);
        }

        // The fragment of the shown tab of the shown screen (null: no lists, or a tab without a fragment).
        private MvxFragment ShownList()
        {
            var shown = ListsShown();
            if (shown == null) return null;
            var tab = ListsOf[shown.Screen.GetType()].Tab is { } member ? System.Convert.ToInt32(Value(member)) : shown.Tab;
            for (var i = 0; i < shown.Tabs.Length; i++)
                if (shown.Tabs[i]?.View != null) shown.Tabs[i].View.Visibility = i == tab ? global::Android.Views.ViewStates.Visible : global::Android.Views.ViewStates.Gone;
            return shown.Tabs.ElementAtOrDefault(tab);
        }

        /// <summary>
        /// The shown view model (none while an activity is still being launched); on a screen with pages, the page that is shown.
        /// </summary>
        public IMvxViewModel Screen => Activity.Top is { IsShown: false } ? null : ((MvxAppCompatViewPresenter)Mvx.IoCProvider.Resolve<IMvxAndroidViewPresenter>()).CurrentViewModel;

        public IMvxViewModel Page => Screen is not IExtendedMvxPageViewModel pages ? null
            : ((Pager(pages)?.Adapter as MvxFragmentPagerAdapter)?.PrimaryItem as MvxFragment)?.ViewModel;

        // The pager showing a screen's pages: its activity's, else (Dranovex.Mobile.Android holds no activity for sign-in, the home tabs, the cow
        // card) one of Dranovex.Mobile.Android's pagers made when the screen is first looked at: the home tabs' and the cow card's on a window of
        // their own (a fragment manager creates their pages' fragments), sign-in's over the top activity.
        private global::AndroidX.ViewPager.Widget.ViewPager Pager(IExtendedMvxPageViewModel screen)
        {
            if (Activity.Top is MvxAppCompatActivity { ViewModel: var shown } && shown == screen) return Pager(Activity.Top.Window.Content);
            lock (_pagers)
            {
                if (_pagers.TryGetValue(screen, out var pager)) return pager;
                var window = screen is HomeTabViewModel or CowCardViewModel ? new PagesWindow() : Activity.Top;
                _pagers[screen] = pager = new Dranovex.Mobile.Android.Utilities.MorpheusViewPager((global::Android.Content.Context)window ?? Application.Context);
                window?.Window.Content.AddView(pager);
                pager.PagedViewModel = screen;
                return pager;
            }
        }

        private readonly System.Collections.Generic.Dictionary<IMvxViewModel, Dranovex.Mobile.Android.Utilities.MorpheusViewPager> _pagers = new();

        // A plain resumed window holding a screen's fragments (its pages', or its lists'), kept off the activity stack, so the screens the presenter shows
        // stay as they are; it closes, and its fragments with it, when its screen closes.
        private class PagesWindow : global::AndroidX.Fragment.App.FragmentActivity
        {
            public PagesWindow()
            {
                AttachBaseContext(Application.Context);
                OnCreate(null);
                OnStart();
                OnResume();
            }

            public virtual void Close()
            {
                OnPause();
                Finish();
            }
        }

        private void Drop(IMvxViewModel screen)
        {
            Dranovex.Mobile.Android.Utilities.MorpheusViewPager pager;
            lock (_pagers) if (!_pagers.Remove(screen, out pager)) return;
            (pager.Context as PagesWindow)?.Close();
            (pager.Parent as global::Android.Views.ViewGroup)?.RemoveView(pager);
        }

        private static global::AndroidX.ViewPager.Widget.ViewPager Pager(global::Android.Views.View view) =>
            Views<global::AndroidX.ViewPager.Widget.ViewPager>(view).FirstOrDefault();

        private object Owner(string member) =>
            new object[] { Page, Screen }.FirstOrDefault(o => o?.GetType().GetProperty(member) != null)
            ?? throw new ArgumentException($"no {member} on the screen");

        // What a path names on the shown screen: a member, an item of a list member ([n]), and members of those,
        // e.g. ReproFilters[2].IsEnabled or Configuration.Description.
        private object Value(string path) =>
            path.Split('.').Aggregate(Owner(path.Split('.', '[')[0]), (owner, part) =>
            {
                var value = Property(owner, part.Split('[')[0]).GetValue(owner);
                return part.Contains('[') ? ((IEnumerable)value).Cast<object>().ElementAt(int.Parse(part.Split('[', ']')[1])) : value;
            });

        private static PropertyInfo Property(object owner, string name) =>
            owner?.GetType().GetProperty(name) ?? throw new ArgumentException($"no {name} on {owner?.GetType().Name ?? "null"}");

        // The shown screen and page, or the object a path names on them (e.g. Events[0]).
        public string Describe(string path = null)
        {
            var text = new StringBuilder();
            foreach (var vm in (path != null ? new[] { Value(path) } : new object[] { Screen, Page }).Where(v => v != null))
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
            if (path == null && Activity.Top is { } activity)
                text.AppendLine("== activity " + activity.GetType().Name + ": " + global::Android.HostLog.Describe(activity.Window.Content));
            else if (path == null && Screen is IExtendedMvxPageViewModel pages && (Pager(pages)?.Adapter as MvxFragmentPagerAdapter)?.PrimaryItem is { View: { } page } fragment)
                text.AppendLine("== page " + fragment.GetType().Name + ": " + global::Android.HostLog.Describe(page));
            if (path == null && ShownList() is { View: { } list } shownList)
                text.AppendLine("== " + shownList.GetType().Name + ": " + global::Android.HostLog.Describe(list));
            // The app's own dialogs are view models with no view in Dranovex.Mobile.Android: their texts as the phone shows them.
            if (path == null && Screen?.GetType().GetProperty("Configuration")?.GetValue(Screen) is MorpheusDialogParameters dialog)
                text.AppendLine("[dialog] " + string.Join(" | ", new[] { "Title", "Subtitle", "Description", "ErrorMessage", "PrimaryActionText", "SecondaryActionText" }
                    .Select(name => dialog.GetType().GetProperty(name)?.GetValue(dialog) as string).Where(s => !string.IsNullOrEmpty(s))));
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
            var named = properties?.Where(p => p.Name is "Name" or "Title" or "DisplayName" or "CowNumber" or "DisplayCowNumber" or "Label" or "EventName" or "ItemName" or "SireDefault")
                .Select(p => p.GetValue(item)?.ToString()).FirstOrDefault(v => !string.IsNullOrEmpty(v));
            if (named != null) return named;
            var inner = depth == 0 ? properties?.FirstOrDefault(p => p.Name is "Summary" or "Model" or "User" or "Cow" or "Item" or "ItemDefinition" or "SireIndex") : null;
            return inner != null ? Short(inner.GetValue(item), 1) : item?.ToString();
        }

        public void Set(string path, string value)
        {
            var owner = path.Contains('.') ? Value(path.Substring(0, path.LastIndexOf('.'))) : Owner(path);
            var p = Property(owner, path.Substring(path.LastIndexOf('.') + 1));
            p.SetValue(owner, Convert(value, p.PropertyType));
        }

        public async Task Tap(string command, string argument = null)
        {
            var cmd = (ICommand)Value(command);
            object arg = argument;
            if (argument?.StartsWith("@") == true)
                arg = Value(argument.Substring(1));
            else if (argument != null && cmd.GetType().IsGenericType)
                arg = Convert(argument, cmd.GetType().GetGenericArguments()[0]);
            if (cmd is IMvxAsyncCommand asyncCommand) await asyncCommand.ExecuteAsync(arg);
            else cmd.Execute(arg);
        }

        public void Tab(int index)
        {
            if (TabOfLists(index)) return;
            Pager((IExtendedMvxPageViewModel)Screen);
            ((IExtendedMvxPageViewModel)Screen).CurrentPageIndex = index;
        }

        // Clicks the view of this id (a name of Resource.Id) on the shown page, else on the top activity, as a finger does.
        public void Click(string id)
        {
            var view = typeof(Dranovex.Mobile.Android.Resource.Id).GetField(id) ?? throw new ArgumentException($"no view id {id}");
            var root = (Screen is IExtendedMvxPageViewModel pages ? (Pager(pages)?.Adapter as MvxFragmentPagerAdapter)?.PrimaryItem?.View : null) ?? Activity.Top?.Window.Content;
            (root?.FindViewById((int)view.GetValue(null)) ?? throw new ArgumentException($"no {id} on the screen")).PerformClick();
        }

        // A screen with lists shows tab N: the member that holds its tab is set, as its tabs would set it.
        private bool TabOfLists(int index)
        {
            var lists = ListsShown();
            if (lists == null) return false;
            if (ListsOf[Screen.GetType()].Tab is { } member) Set(member, index.ToString());
            else lists.Tab = index;
            return true;
        }

        public Task Back() => Activity.Top is { } activity && activity.GetType().Name.StartsWith(Screen?.GetType().Name.Replace("ViewModel", "View") ?? "-")
            ? Task.Run(activity.OnBackPressed)
            : Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(Screen);

        // Swipes row N of the swipeable list on the shown page (else the screen), as a finger does. A screen with
        // no activity of its own (event entry) has its list swiped through Dranovex.Mobile.Android's swipe handler and the screen's action.
        public void Swipe(int position)
        {
            if (ShownList() is { View: { } shown })
            {
                (Lists(shown).FirstOrDefault(l => l.TouchHelper != null) ?? throw new ArgumentException("no swipeable list on the screen")).TouchHelper.Swipe(position, global::AndroidX.RecyclerView.Widget.ItemTouchHelper.Left);
                return;
            }
            if ((Activity.Top as MvvmCross.Platforms.Android.Views.IMvxAndroidView)?.ViewModel != Screen)
            {
                var actions = Screen.GetType().GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(IUserAction<>)).ToList();
                if (actions.Count != 1) throw new ArgumentException("no swipeable list on the screen");
                SwipeRow((dynamic)actions[0].GetValue(Screen), Screen, position);
                return;
            }
            var root = ((Pager(Activity.Top.Window.Content)?.Adapter as MvxFragmentPagerAdapter)?.PrimaryItem as MvxFragment)?.View ?? Activity.Top.Window.Content;
            (Lists(root).FirstOrDefault(l => l.TouchHelper != null) ?? throw new ArgumentException("no swipeable list on the screen")).TouchHelper.Swipe(position, global::AndroidX.RecyclerView.Widget.ItemTouchHelper.Left);
        }

        private static void SwipeRow<T>(IUserAction<T> action, object screen, int position) where T : class
        {
            var list = screen.GetType().GetProperties().Single(p => typeof(System.Collections.Generic.IEnumerable<T>).IsAssignableFrom(p.PropertyType));
            var item = ((System.Collections.Generic.IEnumerable<T>)list.GetValue(screen)).ElementAt(position);
            var context = Application.Context;
            new Dranovex.Mobile.Android.Utilities.SwipeHelperCallback<T>(context, new global::AndroidX.RecyclerView.Widget.RecyclerView(context), null, 0, action)
                .OnSwiped(new MvxRecyclerViewHolder(new global::Android.Views.View(context), new MvvmCross.Platforms.Android.Binding.BindingContext.MvxAndroidBindingContext(context, null)) { DataContext = item }, global::AndroidX.RecyclerView.Widget.ItemTouchHelper.Left);
        }

        private static System.Collections.Generic.IEnumerable<global::AndroidX.RecyclerView.Widget.RecyclerView> Lists(global::Android.Views.View view) =>
            Views<global::AndroidX.RecyclerView.Widget.RecyclerView>(view);

        private static System.Collections.Generic.IEnumerable<T> Views<T>(global::Android.Views.View view) where T : global::Android.Views.View =>
            (view is T found ? new[] { found } : Enumerable.Empty<T>())
                .Concat(view is global::Android.Views.ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Views<T>(group.GetChildAt(i))) : Enumerable.Empty<T>());

        // Presses the button with this text on the shown dialog (a dialog a view built), as a finger does.
        public void Press(string button) =>
            (Dialog.Showing.Reverse().SelectMany(d => Views<global::Android.Widget.Button>(d.ContentView))
                .FirstOrDefault(b => string.Equals(b.Text, button, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException($"no {button} button on a shown dialog")).PerformClick();

        // Puts a paired Bluetooth reader of this name in range; the user connects it on More > Connections.
        public void Reader(string name) => BluetoothAdapter.DefaultAdapter.AddDevice(name, $"00:11:22:33:44:{++_readers:X2}", true);

        private static int _readers;

        public void Scan(string tag) => BluetoothAdapter.DefaultAdapter.FeedTag(tag);

        public void Online(bool online) => ConnectivityManager.SetOnline(online);

        private static object Convert(string value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type == typeof(string) ? value : type.IsEnum ? Enum.Parse(type, value, true) : System.Convert.ChangeType(value, type);
        }
    }
}
