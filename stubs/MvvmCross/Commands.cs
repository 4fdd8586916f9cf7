// Stand-in for MvvmCross (not served here): commands, sync and async, plain and typed.
// Async commands run on the caller; Execute (the ICommand entry) starts them without waiting.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
        void Execute();
        bool CanExecute();
        void RaiseCanExecuteChanged();
    }

    public interface IMvxCommand<T> : IMvxCommand
    {
        void Execute(T parameter);
        bool CanExecute(T parameter);
    }

    public interface IMvxAsyncCommand : IMvxCommand
    {
        Task ExecuteAsync(object parameter = null);
    }

    public interface IMvxAsyncCommand<T> : IMvxCommand<T>
    {
        Task ExecuteAsync(T parameter);
    }

    // One run of an async command, as the UI thread sees it: work deferred during the run (a screen uncovered by a Close)
    // happens when the run ends, so a screen that closes and then opens the next one replaces itself.
    public sealed class MvxCommandRun
    {
        private static readonly AsyncLocal<MvxCommandRun> Current = new AsyncLocal<MvxCommandRun>();
        private readonly List<Action> _deferred = new List<Action>();
        private bool _ended;

        internal static async Task Run(Func<Task> execute)
        {
            var run = Current.Value = new MvxCommandRun();
            try { await execute(); }
            finally { run.Flush(true); }
        }

        // Runs the action now when no command is running, else when the running one ends.
        public static void Defer(Action action)
        {
            var run = Current.Value;
            if (run != null)
                lock (run._deferred)
                    if (!run._ended) { run._deferred.Add(action); return; }
            action();
        }

        // Runs what the running command deferred so far.
        public static void Flush() => Current.Value?.Flush(false);

        private void Flush(bool end)
        {
            List<Action> deferred;
            lock (_deferred) { _ended |= end; deferred = new List<Action>(_deferred); _deferred.Clear(); }
            foreach (var action in deferred) action();
        }
    }

    public abstract class MvxCommandBase
    {
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// A parameter of another type becomes default(T) here, while MvvmCross converts it to T
        /// (for example from a string) before use.
        /// </summary>
        protected static T Cast<T>(object parameter) => parameter is T t ? t : default;
    }

    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute() => _canExecute?.Invoke() ?? true;
        public void Execute() { if (CanExecute()) _execute(); }
        bool ICommand.CanExecute(object parameter) => CanExecute();
        void ICommand.Execute(object parameter) => Execute();
    }

    public class MvxCommand<T> : MvxCommandBase, IMvxCommand<T>
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(T parameter) => _canExecute?.Invoke(parameter) ?? true;
        public void Execute(T parameter) { if (CanExecute(parameter)) _execute(parameter); }
        public bool CanExecute() => CanExecute(default(T));
        public void Execute() => Execute(default(T));
        bool ICommand.CanExecute(object parameter) => CanExecute(Cast<T>(parameter));
        void ICommand.Execute(object parameter) => Execute(Cast<T>(parameter));
    }

    public class MvxAsyncCommand : MvxCommandBase, IMvxAsyncCommand
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// CanExecute ignores whether a run is in progress, so a second Execute starts a parallel
        /// run; MvvmCross's async commands by default report false while running and refuse
        /// concurrent executions.
        /// </summary>
        public bool CanExecute() => _canExecute?.Invoke() ?? true;
        public Task ExecuteAsync(object parameter = null) => CanExecute() ? MvxCommandRun.Run(_execute) : Task.CompletedTask;
        public async void Execute() => await ExecuteAsync();
        bool ICommand.CanExecute(object parameter) => CanExecute();
        void ICommand.Execute(object parameter) => Execute();
    }

    public class MvxAsyncCommand<T> : MvxCommandBase, IMvxAsyncCommand<T>
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(T parameter) => _canExecute?.Invoke(parameter) ?? true;
        public Task ExecuteAsync(T parameter) => CanExecute(parameter) ? MvxCommandRun.Run(() => _execute(parameter)) : Task.CompletedTask;
        public async void Execute(T parameter) => await ExecuteAsync(parameter);
        public bool CanExecute() => CanExecute(default(T));
        public void Execute() => Execute(default(T));
        bool ICommand.CanExecute(object parameter) => CanExecute(Cast<T>(parameter));
        void ICommand.Execute(object parameter) => Execute(Cast<T>(parameter));
    }
}
