/*
 * Describes one table column: its position, its header text and a function that turns a row of
 * type T into cell text.
 */
using System;

namespace Dranovex.Mobile.Application.Helpers
{
    public class ColumnDefinition<T>
    {
        public ColumnDefinition(int index, string title, Func<T, string> valueProvider)
        {
            ColumnIndex = index;
            ColumnTitle = title;
            ValueProvider = valueProvider;
        }

        public int ColumnIndex { get; }
        public string ColumnTitle { get; }
        public Func<T, string> ValueProvider { get; }
    }
}
