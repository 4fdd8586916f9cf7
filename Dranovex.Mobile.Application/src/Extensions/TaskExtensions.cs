/*
 * Surfaces a faulted task's error by re-throwing its innermost exception inside an action run on
 * the main thread. With a null dispatcher, no continuation is attached.
 */
using System.Threading.Tasks;
using MvvmCross.Base;

namespace Dranovex.Mobile.Application.Extensions
{
    public static class TaskExtensions
    {
        public static void UnwrapExceptionOnMainThread(this Task task, IMvxMainThreadAsyncDispatcher mainThreadDispatcher)
        {
            if (mainThreadDispatcher == null)
                return;

            task.ContinueWith(
                t => { mainThreadDispatcher.ExecuteOnMainThreadAsync(() => { throw t.Exception.GetBaseException(); }, false); },
                TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
