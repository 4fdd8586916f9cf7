/*
 * Runs asynchronous delegates one after another. A call made while an earlier one is still tracked
 * is chained behind it, and its outcome reaches the caller through a TaskCompletionSource. The
 * lock guards _currentTask, the tail of this chain.
 */
using System.Threading.Tasks;

namespace Dranovex.Mobile.Application.Helpers
{
    public class TaskSynchronizationScope
    {
        private readonly object _lock = new object();
        private Task _currentTask;

        public Task RunAsync(System.Func<Task> task)
        {
            // Wraps the untyped delegate in the generic path with a null result, so both overloads
            // share one queue.
            return RunAsync<object>(async () =>
            {
                await task.Invoke();
                return null;
            });
        }

        public Task<T> RunAsync<T>(System.Func<Task<T>> task)
        {
            lock (_lock)
            {
                if (_currentTask == null)
                {
                    var t = task.Invoke();
                    _currentTask = t;
                    return t;
                }
                else
                {
                    var d = new TaskCompletionSource<T>();
                    // ContinueWith with no options runs whether the previous task succeeded,
                    // faulted or was cancelled, so one failure does not block later delegates.
                    _currentTask.ContinueWith(t =>
                    {
                        Task<T> nt;
                        try
                        {
                            nt = task.Invoke() ?? throw new System.InvalidOperationException("The task delegate returned null.");
                        }
                        catch (System.Exception ex)
                        {
                            d.SetException(ex);
                            return;
                        }
                        nt.ContinueWith(__ =>
                        {
                            if (nt.Status == TaskStatus.RanToCompletion)
                                d.SetResult(nt.Result);
                            else if (nt.IsFaulted)
                                d.SetException(nt.Exception.InnerExceptions);
                            else
                                d.SetCanceled();

                            // The chain resets only when the tail has completed successfully. If a
                            // newer call has already replaced it, that pending tail is kept.
                            lock (_lock)
                            {
                                if (_currentTask.Status == TaskStatus.RanToCompletion)
                                {
                                    _currentTask = null;
                                }
                            }
                        });
                    });

                    _currentTask = d.Task;
                    return d.Task;
                }
            }
        }
    }
}
