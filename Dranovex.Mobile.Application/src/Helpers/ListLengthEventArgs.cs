/*
 * Event data carrying a single list length, fixed at construction.
 */
using System;
namespace Dranovex.Mobile.Application.Helpers
{
    public class ListLengthEventArgs : EventArgs
    {
        public ListLengthEventArgs(int listLength)
        {
            ListLength = listLength;
        }

        public int ListLength { get; }
    }
}
