// Stand-in for MvvmCross (not served here): main-thread dispatchers. There is no UI thread here: actions run inline,
// one at a time, as they would on the one UI thread (a caller that would wait long posts it instead). Raised property
// changes, bindings' updates and the changes to an MvxObservableCollection all run as such actions.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Base
{
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action, bool maskExceptions = true);
    }

    public interface IMvxMainThreadAsyncDispatcher
    {
        Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true);
    }

    public class MvxMainThreadDispatcher : IMvxMainThreadDispatcher, IMvxMainThreadAsyncDispatcher
    {
        private static readonly object MainThread = new object();

        public bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            ExecuteOnMainThreadAsync(action, maskExceptions);
            return true;
        }

        // Actions posted to the UI thread, run in the order posted, before any later action.
        private static readonly System.Collections.Generic.Queue<Action> Posted = new System.Collections.Generic.Queue<Action>();

        // A caller that finds the UI thread held past a moment posts the action, as Android posts to a busy UI thread,
        // and goes on: waiting, it would deadlock with a UI action that waits on a lock the caller holds.
        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            if (!System.Threading.Monitor.TryEnter(MainThread, 100))
            {
                var done = new TaskCompletionSource();
                lock (Posted) Posted.Enqueue(() =>
                {
                    try { Run(action, maskExceptions); done.SetResult(); }
                    catch (Exception e) { done.SetException(e); }
                });
                Task.Run(() => { lock (MainThread) RunPosted(); });
                return done.Task;
            }
            try
            {
                RunPosted();
                Run(action, maskExceptions);
            }
            finally { System.Threading.Monitor.Exit(MainThread); }
            return Task.CompletedTask;
        }

        private static void RunPosted()
        {
            while (true)
            {
                Action next;
                lock (Posted) if (!Posted.TryDequeue(out next)) return;
                next();
            }
        }

        private static void Run(Action action, bool maskExceptions)
        {
            try
            {
                action();
            }
            catch (Exception e) when (maskExceptions)
            {
                Console.Error.WriteLine("MvvmCross: exception masked on the main thread: " + e);
            }
        }
    }
}
