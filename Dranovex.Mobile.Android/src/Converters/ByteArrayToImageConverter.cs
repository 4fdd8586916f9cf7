/*
 * Turns encoded image bytes into an Android Bitmap for binding. A null array yields null, and
 * BitmapFactory also returns null when the bytes cannot be decoded.
 */
using Android.Graphics;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Dranovex.Mobile.Android.Converters
{
    public class ByteArrayToImageConverter : MvxValueConverter<byte[], Bitmap>
    {
        protected override Bitmap Convert(byte[] value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            return BitmapFactory.DecodeByteArray(value, 0, value.Length);
        }
    }
}
