// Stand-in for MvvmCross (not served here): view models, their lifecycle, property change notification,
// observable collections, bundles, requests, the view model loader and the application object. Property changes, and an
// observable collection's changes with their notices, run through the main-thread dispatcher, as on the one UI thread:
// a UI-thread handler never reads a list in the middle of a change (one Add, Remove or Clear, or a whole range change of
// this class; a subclass's refill made of single changes may be read between two of them).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Navigation.EventArguments;

namespace MvvmCross.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public IMvxMainThreadAsyncDispatcher AsyncDispatcher => Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();

        // Raised on the main thread, as MvvmCross raises it: its handlers run one at a time, whichever thread raised it.
        public Task RaisePropertyChanged([CallerMemberName] string whichProperty = "")
        {
            InvokeOnMainThread(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(whichProperty)), false);
            return Task.CompletedTask;
        }

        public Task RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            return RaisePropertyChanged(((MemberExpression)body).Member.Name);
        }

        public Task RaiseAllPropertiesChanged() => RaisePropertyChanged(string.Empty);

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value)) return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void InvokeOnMainThread(Action action, bool maskExceptions = true) =>
            Mvx.IoCProvider.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(action, maskExceptions);
    }

    public interface IMvxViewModel
    {
        Task InitializeTask { get; set; }
        void Prepare();
        Task Initialize();
        void Start();
        void ViewAppearing();
        void ViewAppeared();
        void ViewDisappearing();
        void ViewDisappeared();
        void ViewDestroy(bool viewFinishing = true);
    }

    public interface IMvxViewModel<TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }

    public interface IMvxViewModelResult<TResult> : IMvxViewModel
    {
        TaskCompletionSource<object> CloseCompletionSource { get; set; }
    }

    public interface IMvxViewModel<TParameter, TResult> : IMvxViewModel<TParameter>, IMvxViewModelResult<TResult>
    {
    }

    public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
    {
        public Task InitializeTask { get; set; }
        public virtual void Prepare() { }
        public virtual Task Initialize() => Task.CompletedTask;
        public virtual void Start() { }
        public virtual void ViewAppearing() { }
        public virtual void ViewAppeared() { }
        public virtual void ViewDisappearing() { }
        public virtual void ViewDisappeared() { }
        public virtual void ViewDestroy(bool viewFinishing = true) { }
    }

    public abstract class MvxViewModel<TParameter> : MvxViewModel, IMvxViewModel<TParameter>
    {
        public abstract void Prepare(TParameter parameter);
    }

    public abstract class MvxViewModel<TParameter, TResult> : MvxViewModel<TParameter>, IMvxViewModel<TParameter, TResult>
    {
        // Set by the navigation service; the navigating caller waits on it.
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        // A view torn down without Close(vm, result) (e.g. the back button) gives the caller the default result.
        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing) CloseCompletionSource?.TrySetResult(default(TResult));
            base.ViewDestroy(viewFinishing);
        }
    }

    // The app changes its bound lists on Android's UI thread; here each change runs as a main-thread action.
    public class MvxObservableCollection<T> : ObservableCollection<T>
    {
        public MvxObservableCollection() { }

        public MvxObservableCollection(IEnumerable<T> items) : base(items) { }

        public virtual void AddRange(IEnumerable<T> items)
        {
            var list = items.ToList();
            OnMainThread(() =>
            {
                foreach (var item in list) Items.Add(item);
                RaiseReset();
            });
        }

        public virtual void ReplaceWith(IEnumerable<T> items)
        {
            var list = items.ToList();
            OnMainThread(() =>
            {
                Items.Clear();
                foreach (var item in list) Items.Add(item);
                RaiseReset();
            });
        }

        public void RemoveItems(IEnumerable<T> items)
        {
            var list = items.ToList();
            OnMainThread(() =>
            {
                foreach (var item in list) Items.Remove(item);
                RaiseReset();
            });
        }

        protected override void InsertItem(int index, T item) => OnMainThread(() => base.InsertItem(index, item));

        protected override void RemoveItem(int index) => OnMainThread(() => base.RemoveItem(index));

        protected override void ClearItems() => OnMainThread(base.ClearItems);

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e) => OnMainThread(() => base.OnCollectionChanged(e));

        private static void OnMainThread(Action change) =>
            Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(change, false);

        private void RaiseReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }

    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }

    public class MvxBundle : IMvxBundle
    {
        public MvxBundle(IDictionary<string, string> data = null)
        {
            Data = new Dictionary<string, string>(data ?? new Dictionary<string, string>());
        }

        public IDictionary<string, string> Data { get; }
    }

    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType, IMvxBundle parameterBundle, IMvxBundle presentationBundle)
        {
            ViewModelType = viewModelType;
            PresentationValues = new Dictionary<string, string>(presentationBundle?.Data ?? new Dictionary<string, string>());
        }

        public Type ViewModelType { get; }
        public IDictionary<string, string> PresentationValues { get; }

        // The view model the request shows: set by the loader (or given beforehand to skip construction).
        public IMvxViewModel ViewModelInstance { get; set; }
    }

    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs);
        IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs);
    }

    // Builds the view model through the container, then runs Prepare(), Prepare(param), Initialize() and Start().
    // Initialize is not awaited: its task is kept in InitializeTask, and an exception it throws is reported, not rethrown.
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        private readonly IMvxIoCProvider _ioc;

        public MvxViewModelLoader(IMvxIoCProvider ioc)
        {
            _ioc = ioc;
        }

        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs) =>
            Load(request, null);

        public IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs) =>
            Load(request, vm => ((IMvxViewModel<TParameter>)vm).Prepare(param));

        private IMvxViewModel Load(MvxViewModelRequest request, Action<IMvxViewModel> prepare)
        {
            var vm = request.ViewModelInstance ?? (IMvxViewModel)_ioc.Resolve(request.ViewModelType);
            request.ViewModelInstance = vm;
            vm.Prepare();
            prepare?.Invoke(vm);
            vm.InitializeTask = Run(vm);
            vm.Start();
            return vm;
        }

        private static async Task Run(IMvxViewModel vm)
        {
            try
            {
                await vm.Initialize();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"MvvmCross: {vm.GetType().Name}.Initialize failed: {e}");
            }
        }
    }

    public interface IMvxAppStart
    {
        Task Start();
    }

    public class MvxAppStart<TViewModel> : IMvxAppStart where TViewModel : IMvxViewModel
    {
        public Task Start() => Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<TViewModel>();
    }

    public abstract class MvxApplication
    {
        public virtual void Initialize() { }

        // The platform setup resolves IMvxAppStart after Initialize and calls Start.
        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel =>
            Mvx.IoCProvider.RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>());
    }
}
