/*
 * Marks a view model as having a settable busy flag.
 */
namespace Dranovex.Mobile.Application.ViewModels
{
    public interface ICanBeBusy
    {
        bool IsBusy { get; set; }
    }
}
