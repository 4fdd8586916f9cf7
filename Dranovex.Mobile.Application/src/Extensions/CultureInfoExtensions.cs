/*
 * Applies a language name as the default culture and UI culture for threads that have none set
 * explicitly.
 */
using System;
using System.Globalization;
using Dranovex.Mobile.Application.AppCenter;

namespace Dranovex.Mobile.Application.Extensions
{
	public static class CultureInfoExtensions
	{
		public static void SetSpecificCulture(this CultureInfo cultureInfo, string language)
		{
			if (string.IsNullOrEmpty(language))
                return;

			// An unknown name throws from CreateSpecificCulture before either default changes. The
			// exception is then reported to DiagnosticsHelper when an instance exists.
			try
			{
				CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CreateSpecificCulture(language);
				CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CreateSpecificCulture(language);
			}
			catch (Exception ex)
			{
                var handler = DiagnosticsHelper.Instance;
                handler?.ProcessException(ex);
			}
		}
	}
}
