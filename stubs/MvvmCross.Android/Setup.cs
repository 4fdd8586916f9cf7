// Stand-in for the MvvmCross Android platform (MvvmCross.Platforms.Android, MvvmCross.Droid.Support.V7.AppCompat,
// MvvmCross.Logging; not served here): the setup that runs the steps in MvvmCross order and starts the app, the
// presenter that opens a view model's activity (or keeps a view model without one as the shown screen) and the
// AppCompat activity that takes its view model from the request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Logging
{
    // Console writes binding and presenter warnings to stderr; None keeps them quiet.
    public enum MvxLogProviderType { None, Console }
}

namespace MvvmCross.Platforms.Android
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }

    internal sealed class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        public Activity Activity => Activity.Top;
    }
}

namespace MvvmCross.Platforms.Android.Views
{
    public interface IMvxAndroidView : MvvmCross.Views.IMvxView
    {
        IMvxViewModel ViewModel { get; }
    }
}

namespace MvvmCross.Platforms.Android.Presenters
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public abstract class MvxAppCompatSetup<TApplication> where TApplication : MvxApplication
    {
        protected Context ApplicationContext { get; private set; }

        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new[] { GetType().Assembly };

        public virtual MvxLogProviderType GetDefaultLogProviderType() => MvxLogProviderType.Console;

        protected virtual void InitializeIoC()
        {
            var ioc = new MvxIoCContainer();
            Mvx.IoCProvider = ioc;
            ioc.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity());
            ioc.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(new MvxTargetBindingFactoryRegistry());
        }

        protected virtual void FillValueConverters(IMvxValueConverterRegistry registry) { }

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry) { }

        protected virtual IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAppCompatViewPresenter(AndroidViewAssemblies);

        // Runs the setup steps, then the app start; the returned task is the app start's.
        public Task Initialize(Context applicationContext)
        {
            ApplicationContext = applicationContext;
            // The log provider type only switches the stub's binding and presenter warnings on or
            // off, and no log provider is built, unlike MvvmCross, whose setup creates a logger of
            // that type.
            MvxBinding.Log = GetDefaultLogProviderType() != MvxLogProviderType.None;
            InitializeIoC();
            FillValueConverters(Mvx.IoCProvider.Resolve<IMvxValueConverterRegistry>());
            FillTargetFactories(Mvx.IoCProvider.Resolve<IMvxTargetBindingFactoryRegistry>());
            var presenter = CreateViewPresenter();
            Mvx.IoCProvider.RegisterSingleton<IMvxViewPresenter>(presenter);
            Mvx.IoCProvider.RegisterSingleton(presenter);
            var app = (TApplication)Mvx.IoCProvider.IoCConstruct(typeof(TApplication));
            Mvx.IoCProvider.RegisterSingleton<MvxApplication>(app);
            app.Initialize();
            return Mvx.IoCProvider.Resolve<IMvxAppStart>().Start();
        }
    }

    public class MvxAppCompatViewPresenter : IMvxAndroidViewPresenter
    {
        internal const string RequestExtra = "MvxViewModelRequest";
        private readonly List<Type> _views;
        private readonly List<(IMvxViewModel ViewModel, Activity Over)> _screens = new List<(IMvxViewModel, Activity)>();
        private IMvxViewModel _uncovering;

        public MvxAppCompatViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            _views = androidViewAssemblies.SelectMany(a => a.GetTypes())
                .Where(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters).ToList();
        }

        protected virtual Activity CurrentActivity => Activity.Top;

        // The shown screen: the last view model without an activity shown over the current activity, else that activity's.
        public IMvxViewModel CurrentViewModel
        {
            get
            {
                var top = CurrentActivity;
                lock (_screens)
                    return _screens.LastOrDefault(s => s.Over == top).ViewModel ?? (top as IMvxAndroidView)?.ViewModel;
            }
        }

        // The activity whose generic base takes the view model type, else the one named like it without "Model".
        protected Type ViewTypeFor(Type viewModelType) =>
            _views.FirstOrDefault(v => ViewModelTypeOf(v) == viewModelType)
            ?? _views.FirstOrDefault(v => viewModelType.Name.EndsWith("ViewModel") && v.Name == viewModelType.Name.Substring(0, viewModelType.Name.Length - 5));

        internal static Type ViewModelTypeOf(Type view)
        {
            for (var t = view; t != null; t = t.BaseType)
            {
                var argument = t.IsGenericType ? t.GetGenericArguments().FirstOrDefault(a => typeof(IMvxViewModel).IsAssignableFrom(a)) : null;
                if (argument != null) return argument;
            }
            return null;
        }

        public virtual Task<bool> Show(MvxViewModelRequest request)
        {
            ShowIntent(CreateIntentForRequest(request), null);
            return Task.FromResult(true);
        }

        // An intent for the view model's activity carrying the request; its ComponentType is null when Dranovex.Mobile.Android holds no activity for it.
        protected virtual Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            var intent = new Intent(Application.Context, ViewTypeFor(request.ViewModelType));
            intent.PutExtra(RequestExtra, new RequestHolder(request));
            return intent;
        }

        protected virtual void ShowIntent(Intent intent, Bundle bundle)
        {
            var request = (intent.GetParcelableExtra(RequestExtra) as RequestHolder)?.Request;
            if (intent.Flags.HasFlag(ActivityFlags.ClearTask))
            {
                List<IMvxViewModel> dropped;
                lock (_screens) { dropped = _screens.Select(s => s.ViewModel).Reverse().ToList(); _screens.Clear(); }
                foreach (var vm in dropped) Destroy(vm);
                // Bottom first, so that, as on a phone, no cleared activity shows again on its way out.
                if (intent.ComponentType == null)
                    foreach (var activity in Activity.Activities) activity.Finish();
            }
            if (intent.ComponentType != null)
            {
                (CurrentActivity ?? Application.Context).StartActivity(intent);
                return;
            }
            if (request?.ViewModelInstance == null) return;
            var covered = CurrentViewModel;
            if (covered != null && covered == _uncovering) _uncovering = null;
            else
            {
                covered?.ViewDisappearing();
                covered?.ViewDisappeared();
            }
            lock (_screens) _screens.Add((request.ViewModelInstance, CurrentActivity));
            request.ViewModelInstance.ViewAppearing();
            request.ViewModelInstance.ViewAppeared();
        }

        public virtual Task<bool> Close(IMvxViewModel viewModel)
        {
            var activity = Activity.Activities.LastOrDefault(a => (a as IMvxAndroidView)?.ViewModel == viewModel);
            if (activity != null)
            {
                activity.Finish();
                return Task.FromResult(true);
            }
            var wasCurrent = CurrentViewModel == viewModel;
            lock (_screens)
            {
                var index = _screens.FindLastIndex(s => s.ViewModel == viewModel);
                if (index < 0) return Task.FromResult(false);
                _screens.RemoveAt(index);
            }
            Destroy(viewModel);
            // As an activity resumes only once the UI thread is free, the uncovered screen appears when the running
            // command ends, unless that command has shown another screen over it by then.
            var uncovered = wasCurrent ? CurrentViewModel : null;
            _uncovering = uncovered;
            if (uncovered != null)
                MvvmCross.Commands.MvxCommandRun.Defer(() =>
                {
                    if (_uncovering != uncovered || CurrentViewModel != uncovered) return;
                    _uncovering = null;
                    uncovered.ViewAppearing();
                    uncovered.ViewAppeared();
                });
            return Task.FromResult(true);
        }

        private static void Destroy(IMvxViewModel viewModel)
        {
            viewModel.ViewDisappearing();
            viewModel.ViewDisappeared();
            viewModel.ViewDestroy(true);
        }

        internal sealed class RequestHolder : Java.Lang.Object
        {
            public RequestHolder(MvxViewModelRequest request) { Request = request; }
            public MvxViewModelRequest Request { get; }
        }
    }

    // Takes its view model from the presenter's request (else loads one of its generic type), binds layouts against it
    // and passes the activity lifecycle on to it: resume → appearing/appeared, pause → disappearing/disappeared,
    // destroy → ViewDestroy(finishing).
    public class MvxAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity, IMvxAndroidView, IMvxAndroidBindingContextOwner
    {
        private IMvxViewModel _viewModel;

        public MvxAppCompatActivity() { }
        protected MvxAppCompatActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                if (BindingContext != null) BindingContext.DataContext = value;
            }
        }

        public IMvxAndroidBindingContext BindingContext { get; set; }
        IMvxBindingContext IMvxBindingContextOwner.BindingContext => BindingContext;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            BindingContext ??= new MvxAndroidBindingContext(this, new MvxSimpleLayoutInflaterHolder(LayoutInflater));
            if (ViewModel == null)
            {
                var request = (Intent?.GetParcelableExtra(MvxAppCompatViewPresenter.RequestExtra) as MvxAppCompatViewPresenter.RequestHolder)?.Request;
                var type = request?.ViewModelType ?? MvxAppCompatViewPresenter.ViewModelTypeOf(GetType());
                ViewModel = request?.ViewModelInstance
                    ?? (type == null ? null : Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request ?? new MvxViewModelRequest(type, null, null), null, null));
            }
            BindingContext.DataContext = ViewModel;
        }

        protected override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppearing();
            ViewModel?.ViewAppeared();
        }

        protected override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            ViewModel?.ViewDisappeared();
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            ViewModel?.ViewDestroy(IsFinishing);
            (BindingContext as MvxBindingContext)?.ClearAllBindings();
            base.OnDestroy();
        }

        public new void SetContentView(int layoutResId)
        {
            Window.Content.RemoveAllViews();
            BindingContext.BindingInflate(layoutResId, Window.Content, true);
        }
    }

    public class MvxAppCompatActivity<TViewModel> : MvxAppCompatActivity where TViewModel : class, IMvxViewModel
    {
        public MvxAppCompatActivity() { }
        protected MvxAppCompatActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public new TViewModel ViewModel
        {
            get => base.ViewModel as TViewModel;
            set => base.ViewModel = value;
        }
    }
}
