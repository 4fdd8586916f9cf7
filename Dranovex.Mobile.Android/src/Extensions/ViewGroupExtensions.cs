/*
 * Adds or updates a count badge inside a ViewGroup. merge_indicator_layout is inflated once and
 * tagged with its layout id so repeat calls reuse it, and its visibility follows the count.
 */
namespace Dranovex.Mobile.Android.Extensions
{
	using global::Android.Content;
	using global::Android.Views;
	using global::Android.Widget;

	public static class ViewGroupExtensions
	{
		public static void AddNotificationBadge(this ViewGroup view, Context context, int notificationCount)
		{
			var badgeView = view.FindViewWithTag(Resource.Layout.merge_indicator_layout);
			if (badgeView == null)
			{
				badgeView = LayoutInflater.FromContext(context).Inflate(Resource.Layout.merge_indicator_layout, view, false);
				badgeView.Tag = Resource.Layout.merge_indicator_layout;
				view.AddView(badgeView);
			}

			var notificationText = badgeView.FindViewById<TextView>(Resource.Id.notificationCount);
			notificationText.Text = notificationCount.ToString();
			// A count of 3 shows "3". A count of 0 or less collapses the badge with Gone.
			badgeView.Visibility = notificationCount > 0 ? ViewStates.Visible : ViewStates.Gone;
		}
	}
}
