/*
 * A row giving a typed display value and a column name per index, plus its column count.
 */
namespace Dranovex.Mobile.Application.ViewModels
{
    public interface IRowViewModel<T>
    {
        T GetDisplayValueForIndex(int index);
        string GetColumnNameForIndex(int index);
        int ColumnCount { get; }
    }
}
