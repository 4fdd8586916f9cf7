// Stand-in for MvvmCross (not served here): the navigation service. It builds the view model through the loader,
// hands the request to the IMvxViewPresenter registered by the platform setup, and raises AfterNavigate and AfterClose.
// With no presenter registered it keeps a plain stack of shown view models and runs their view lifecycle itself.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation.EventArguments
{
    public interface IMvxNavigateEventArgs
    {
        IMvxViewModel ViewModel { get; }
    }

    public class MvxNavigateEventArgs : EventArgs, IMvxNavigateEventArgs
    {
        public MvxNavigateEventArgs(IMvxViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public IMvxViewModel ViewModel { get; }
    }
}

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationService
    {
        /// <summary>
        /// Only the After events exist here; MvvmCross's navigation service also raises
        /// BeforeNavigate and BeforeClose around each navigation and close.
        /// </summary>
        event EventHandler<IMvxNavigateEventArgs> AfterNavigate;

        event EventHandler<IMvxNavigateEventArgs> AfterClose;

        Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel;

        Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>;

        Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter, TResult>;

        Task<bool> Close(IMvxViewModel viewModel);

        Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result);
    }

    public class MvxNavigationService : IMvxNavigationService
    {
        private readonly IMvxIoCProvider _ioc;
        private readonly List<IMvxViewModel> _stack = new List<IMvxViewModel>();

        public MvxNavigationService(IMvxIoCProvider ioc)
        {
            _ioc = ioc;
        }

        public event EventHandler<IMvxNavigateEventArgs> AfterNavigate;

        public event EventHandler<IMvxNavigateEventArgs> AfterClose;

        // The top of the stack kept when no presenter is registered.
        public IMvxViewModel CurrentViewModel
        {
            get { lock (_stack) return _stack.Count > 0 ? _stack[_stack.Count - 1] : null; }
        }

        private IMvxViewModelLoader Loader => _ioc.Resolve<IMvxViewModelLoader>();

        private IMvxViewPresenter Presenter => _ioc.CanResolve(typeof(IMvxViewPresenter)) ? _ioc.Resolve<IMvxViewPresenter>() : null;

        public Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel
        {
            var request = new MvxViewModelRequest(typeof(TViewModel), null, presentationBundle);
            return Show(request, () => Loader.LoadViewModel(request, null, null), cancellationToken);
        }

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>
        {
            var request = new MvxViewModelRequest(typeof(TViewModel), null, presentationBundle);
            return Show(request, () => Loader.LoadViewModel(request, param, null, null), cancellationToken);
        }

        public async Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter, TResult>
        {
            var request = new MvxViewModelRequest(typeof(TViewModel), null, presentationBundle);
            var viewModel = _ioc.Resolve<TViewModel>();
            // The waiting caller goes on inside the close, as on the UI thread, up to its next wait.
            var closed = new TaskCompletionSource<object>();
            viewModel.CloseCompletionSource = closed;
            request.ViewModelInstance = viewModel;
            if (!await Show(request, () => Loader.LoadViewModel(request, param, null, null), cancellationToken))
                return default;
            return await closed.Task is TResult result ? result : default;
        }

        private async Task<bool> Show(MvxViewModelRequest request, Func<IMvxViewModel> load, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested) return false;
            var viewModel = load();
            var presenter = Presenter;
            if (presenter != null)
            {
                var shown = await presenter.Show(request);
                if (shown) AfterNavigate?.Invoke(this, new MvxNavigateEventArgs(viewModel));
                return shown;
            }

            IMvxViewModel previous;
            lock (_stack)
            {
                previous = _stack.Count > 0 ? _stack[_stack.Count - 1] : null;
                _stack.Add(viewModel);
            }
            previous?.ViewDisappearing();
            previous?.ViewDisappeared();
            viewModel.ViewAppearing();
            viewModel.ViewAppeared();
            AfterNavigate?.Invoke(this, new MvxNavigateEventArgs(viewModel));
            return true;
        }

        public async Task<bool> Close(IMvxViewModel viewModel)
        {
            var presenter = Presenter;
            var closed = presenter != null ? await presenter.Close(viewModel) : CloseOnStack(viewModel);
            if (closed) AfterClose?.Invoke(this, new MvxNavigateEventArgs(viewModel));
            return closed;
        }

        public async Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result)
        {
            // Taken off first so that the view's teardown during the close does not complete it with the default.
            var waiting = viewModel.CloseCompletionSource;
            viewModel.CloseCompletionSource = null;
            var closed = await Close((IMvxViewModel)viewModel);
            // As on a phone, the waiting caller takes the result before the screen under it shows
            // again: the activity resumes only after the result's continuation has run.
            if (closed) waiting?.TrySetResult(result);
            else viewModel.CloseCompletionSource = waiting;
            MvvmCross.Commands.MvxCommandRun.Flush();
            return closed;
        }

        private bool CloseOnStack(IMvxViewModel viewModel)
        {
            IMvxViewModel uncovered = null;
            lock (_stack)
            {
                var index = _stack.LastIndexOf(viewModel);
                if (index < 0) return false;
                if (index == _stack.Count - 1 && index > 0) uncovered = _stack[index - 1];
                _stack.RemoveAt(index);
            }
            viewModel.ViewDisappearing();
            viewModel.ViewDisappeared();
            viewModel.ViewDestroy(true);
            uncovered?.ViewAppearing();
            uncovered?.ViewAppeared();
            return true;
        }
    }
}
