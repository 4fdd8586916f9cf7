// Stand-in for MvvmCross (not served here): main-thread dispatchers. There is no UI thread here: actions run inline,
// one at a time, as they would on the one UI thread.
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
            try
            {
                lock (MainThread) action();
            }
            catch (Exception e) when (maskExceptions)
            {
                Console.Error.WriteLine("MvvmCross: exception masked on the main thread: " + e);
            }
            return true;
        }

        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            RequestMainThreadAction(action, maskExceptions);
            return Task.CompletedTask;
        }
    }
}
