/*
 * Copies a color with a new alpha, given either as an int or as a float fraction scaled by 255 and
 * truncated: 0.5 gives 127.
 */
#region

using MvvmCross.UI;

#endregion

namespace Dranovex.Mobile.Application.Extensions
{
	public static class MvxColorExtension
	{
		public static MvxColor WithAlpha(this MvxColor color, float alpha)
		{
			return WithAlpha(color, (int)(alpha * 255));
		}

		public static MvxColor WithAlpha(this MvxColor color, int alpha)
		{
			return new MvxColor(color.R, color.G, color.B, alpha);
		}
	}
}
