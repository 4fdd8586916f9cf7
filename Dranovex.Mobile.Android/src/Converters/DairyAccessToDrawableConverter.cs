/*
 * Turns a dairy summary's access status into an icon drawable, loaded through the context given at
 * construction. A pending request gives the outgoing icon. Otherwise a pending invite gives the
 * incoming icon. In every other case the green info icon is returned.
 */
namespace Dranovex.Mobile.Android.Converters
{
    using System;
    using System.Globalization;
    using global::Android.Content;
    using global::Android.Content.Res;
    using global::Android.Graphics.Drawables;
    using AndroidX.Core.Content;
    using MvvmCross.Converters;
    using MvvmCross.Platforms.Android;
    using System.Runtime.CompilerServices;
    using Dranovex.Mobile.Application.ViewModels;
    using Dranovex.Mobile.Application.Extensions;

    public class DairyAccessToDrawableConverter : MvxValueConverter<DairySummaryViewModel, Drawable>
    {
        /// <summary>
        /// The context resolves the drawables. With no parameterless constructor, whoever registers
        /// this converter must supply one.
        /// </summary>
        private readonly Context _context;

        public DairyAccessToDrawableConverter(Context context) => _context = context;
        protected override Drawable Convert( DairySummaryViewModel dairySummary, Type targetType, object parameter, CultureInfo culture )
        {
            // The request check comes first, so it wins when both a request and an invite are
            // pending. AccessStatus is dereferenced directly, so neither it nor dairySummary may
            // be null.
            if (dairySummary.AccessStatus.HasPendingRequest)
                return ContextCompat.GetDrawable(_context, Resource.Drawable.ic_access_request_outgoing);


            if (dairySummary.AccessStatus.HasPendingInvite)
                return ContextCompat.GetDrawable(_context, Resource.Drawable.ic_access_request_incoming);

            return ContextCompat.GetDrawable(_context, Resource.Drawable.ic_circle_info_green);
        }
    }
}
