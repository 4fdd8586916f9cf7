/*
 * Plain holder of a width, a title and a display value, all settable after construction, for one
 * labeled value in a view.
 */
namespace Dranovex.Mobile.Application.ViewModels
{
    public class TitleValueViewModel
    {
        public TitleValueViewModel(float width, string title, string displayValue)
        {
            Width = width;
            Title = title;
            DisplayValue = displayValue;
        }

        public float Width { get; set; }
        public string Title { get; set; }
        public string DisplayValue { get; set; }
    } 
}
