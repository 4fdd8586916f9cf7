/*
 * Scanner contract over values of type T. Scanned uses AsyncEventHandler from
 * Microsoft.VisualStudio.Threading, so its handlers return a Task.
 */
using Microsoft.VisualStudio.Threading;

namespace Dranovex.Mobile.Application.Helpers
{
    public interface IScanner<T>
    {
        event AsyncEventHandler<T> Scanned;
        System.Threading.Tasks.Task<bool> Connect(string deviceName);
        void Cancel();
        bool PreventCancel {get; }
        void Unsubscription();
    }
}
