/*
 * A user action over T: whether it can run, whether it requires confirmation and a way to ask for
 * it, execution, and follow-up commands with or without the parameter.
 */
using System.Threading.Tasks;
using MvvmCross.Commands;

namespace Dranovex.Mobile.Application.ViewModels
{
    public interface IUserAction<T>
    {
        bool RequiresConfirmation { get; }
        bool CanExecute(T parameter);
        Task Execute(T parameter);
        IMvxAsyncCommand PostExecute { get; set; }
        IMvxAsyncCommand<T> PostExecuteArgs { get; set; }
        Task<bool> AskForConfirmation(T parameter);
    }
}
