/*
 * Base class for the cow card row layouts, with shared helpers for weights, visibility and zoned
 * date text.
 */
using System;
using System.Globalization;
using Android.Content;
using Android.Widget;
using NodaTime;
using Dranovex.Mobile.Application.Extensions;

namespace Dranovex.Mobile.Android.Utilities
{
	public class CowCardItemLayout : LinearLayout
	{
		public CowCardItemLayout(Context context) : base(context)
		{
		}

		protected object ConvertWeight(object value)
		{
			if (value is decimal)
				return ((decimal)value).WeightInUserSystem();

			if (value is int)
				return ((int)value).WeightInUserSystem();

			// Only decimal and int are converted; null or any other type gives an empty string.
			return string.Empty;
		}

		protected global::Android.Views.ViewStates GetVisibility(bool state)
		{
			// Gone, unlike Invisible, also frees the space the view would take in the layout.
			return state ? global::Android.Views.ViewStates.Visible : global::Android.Views.ViewStates.Gone;
		}

		protected string Convert(DateTimeOffset? date, string dateFormat, DateTimeZone timeZone)
		{
			if (date == null)
				return string.Empty;

			// The instant is moved into the given zone before formatting, so the text shows that
			// zone's local time rather than the offset the value came with.
			var localDateTimeOffset = Instant.FromDateTimeOffset(date.Value).InZone(timeZone).ToDateTimeOffset();
			return localDateTimeOffset.ToString(dateFormat, CultureInfo.CurrentCulture);
		}
	}
}
