// Stand-in for MvvmCross (not served here): main-thread dispatchers. There is no UI thread here: actions run inline.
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
        public bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            try
            {
                action();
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
