/*
 * Builds the cow card's table rows in code. Each constructor lays out cells horizontally and
 * appends one TextView per cell through AddCell, so the order of the AddCell calls is the column
 * order. The left-column layouts hold the formatted date or the lactation number, and the
 * scrolling layouts loop over the view model's columns. Only the event rows carry colours, taken
 * from the view model and converted with ToNativeColor.
 */
using Android.Content;
using Android.Widget;
using Dranovex.Mobile.Application.ViewModels;
using MvvmCross.Plugin.Color.Platforms.Android;
using NodaTime;

namespace Dranovex.Mobile.Android.Utilities
{
    /// <summary>
    /// The cow card tables: an "item" layout is a row of the fixed left column (the date and name), a "data" layout the
    /// row of the scrolling columns (one cell per column of the row view model).
    /// </summary>
    public class CowCardEventItemLayout : CowCardItemLayout
    {
        public CowCardEventItemLayout(Context context, CowEventViewModel item, DateTimeZone timeZone) : base(context)
        {
            Orientation = Orientation.Horizontal;
            // The date cell comes before the name cell; the name gets the item's foreground colour
            // and the whole row gets its background colour.
            AddCell(this, Convert(item.Event.EventDate, item.EventDateFormatter, timeZone));
            var name = AddCell(this, item.Event.Name);
            name.SetTextColor(item.ForegroundColor.ToNativeColor());
            SetBackgroundColor(item.BackgroundColor.ToNativeColor());
        }

        /// <summary>
        /// Uses the row's context and appends the cell at the end; null text shows as empty.
        /// </summary>
        internal static TextView AddCell(LinearLayout row, string text)
        {
            var cell = new TextView(row.Context) { Text = text ?? string.Empty };
            row.AddView(cell);
            return cell;
        }
    }

    public class CowCardEventItemDataLayout : CowCardItemLayout
    {
        public CowCardEventItemDataLayout(Context context, CowEventViewModel item) : base(context)
        {
            Orientation = Orientation.Horizontal;
            // One cell per index from 0 to ColumnCount - 1, so a ColumnCount of 0 leaves the row
            // empty. Each cell takes its own background and text colour from the value's tuple.
            for (var i = 0; i < item.ColumnCount; i++)
            {
                var (value, background, foreground) = item.GetDisplayValueForIndex(i);
                var cell = CowCardEventItemLayout.AddCell(this, value);
                cell.SetBackgroundColor(background.ToNativeColor());
                cell.SetTextColor(foreground.ToNativeColor());
            }
        }
    }

    public class CowCardLactItemLayout : CowCardItemLayout
    {
        public CowCardLactItemLayout(Context context, CowPrevLactViewModel item) : base(context)
        {
            Orientation = Orientation.Horizontal;
            // The lactation number, turned into text by interpolation.
            CowCardEventItemLayout.AddCell(this, $"{item.Lactation}");
        }
    }

    public class CowCardLactsItemDataLayout : CowCardItemLayout
    {
        public CowCardLactsItemDataLayout(Context context, CowPrevLactViewModel item, DateTimeZone timeZone) : base(context)
        {
            Orientation = Orientation.Horizontal;
            // These column values are plain strings, so the cells keep their default colours.
            for (var i = 0; i < item.ColumnCount; i++)
                CowCardEventItemLayout.AddCell(this, item.GetDisplayValueForIndex(i));
        }
    }

    public class CowCardTestDayItemLayout : CowCardItemLayout
    {
        public CowCardTestDayItemLayout(Context context, CowTestDayViewModel item, DateTimeZone timeZone) : base(context)
        {
            Orientation = Orientation.Horizontal;
            CowCardEventItemLayout.AddCell(this, Convert(item.TestDay.TestDate, item.TestDayDateFormatter, timeZone));
        }
    }

    public class CowCardTestDaysItemDataLayout : CowCardItemLayout
    {
        public CowCardTestDaysItemDataLayout(Context context, CowTestDayViewModel item) : base(context)
        {
            Orientation = Orientation.Horizontal;
            for (var i = 0; i < item.ColumnCount; i++)
                CowCardEventItemLayout.AddCell(this, item.GetDisplayValueForIndex(i));
        }
    }
}
