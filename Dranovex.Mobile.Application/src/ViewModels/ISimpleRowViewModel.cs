/*
 * A row giving only a typed display value per index.
 */
namespace Dranovex.Mobile.Application.ViewModels
{
    public interface ISimpleRowViewModel<T>
    {
        T GetDisplayValueForIndex(int index);
    }
}
