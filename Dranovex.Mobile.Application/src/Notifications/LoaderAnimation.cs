/*
 * Carries the text and colors a loader view draws: the description, its color, the background and
 * the percentage color.
 */
using MvvmCross.UI;

namespace Dranovex.Mobile.Application.Notifications
{
    public class LoaderAnimation
    {
        public string Description { get; set; }
        public MvxColor DescriptionColor { get; set; }
        public MvxColor BackgroundColor { get; set; }
        public MvxColor PercentageColor { get; set; }
    }
}
