using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MvvmCross.ViewModels;

namespace Dranovex.Mobile.Application.Helpers
{
    /// <summary>
    /// Set while a customer notification about worklists is being handled.
    /// </summary>
    public static class CustomerNotificationProvider
    {
        public static bool ProcessingWorkListCustomerNotification { get; set; }
    }

    /// <summary>
    /// Text and list helpers of the worklist search and lists.
    /// </summary>
    public static class WorklistListHelpers
    {
        public static string RemoveSpecialCharacters(this string value) =>
            value == null ? string.Empty : Regex.Replace(value, "[^A-Za-z0-9]", string.Empty);

        public static string RemoveLeadingZeros(this string value) => value?.TrimStart('0') ?? string.Empty;

        public static bool StartsWithOrdinal(this string value, string start) =>
            value != null && start != null && value.StartsWith(start, System.StringComparison.Ordinal);

        /// <summary>
        /// An empty collection tells its views again that it is empty, so they show their empty
        /// state.
        /// </summary>
        public static void SetVisibleWhenEmpty<T>(this MvxObservableCollection<T> collection)
        {
            if (collection != null && !collection.Any()) collection.ReplaceWith(new List<T>());
        }
    }
}
