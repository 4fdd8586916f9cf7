/*
 * Maps each account menu option to its localized title from the application's LocalizedResources,
 * for MvvmCross bindings that set menu item labels. Feedback, SignOut and Settings are the only
 * options that get a title.
 */
namespace Dranovex.Mobile.Android.Converters
{
    using System;
    using System.Globalization;
	using App = Dranovex.Mobile.Application;
	using MvvmCross.Converters;
    using Dranovex.Mobile.Application.ViewModels;

    public class MyAccountMenuToTitleString : MvxValueConverter<MyAccountOption, string>
    {
        /// <summary>
        /// Titles are read on each call rather than cached; for example, SignOut returns the
        /// current value of Account_SignOut.
        /// </summary>
        protected override string Convert( MyAccountOption value, Type targetType, object parameter, CultureInfo culture )
        {
            // Options not listed get an empty title, so they render with no text.
            switch (value)
            {
                case MyAccountOption.Feedback:
                    return App.LocalizedResources.Account_Feedback;
                case MyAccountOption.SignOut:
                    return App.LocalizedResources.Account_SignOut;
                case MyAccountOption.Settings:
                    return App.LocalizedResources.Account_Settings;
                default:
                    return string.Empty;
            }
        }
    }
}
