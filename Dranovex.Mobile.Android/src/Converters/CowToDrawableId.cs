/*
 * Picks a cow icon resource id from either a bare CowType or a whole Cow. For a Cow, a Dead or
 * Sold status replaces the type's icon. Null or any other value returns 0.
 */
namespace Dranovex.Mobile.Android.Converters
{
	using System;
	using System.Globalization;
	using MvvmCross.Converters;
	using Dranovex.Mobile.Data.Entities;
	using Resource = Dranovex.Mobile.Android.Resource;

	public class CowToDrawableId : MvxValueConverter
	{
		public override object Convert( object value, Type targetType, object parameter, CultureInfo culture )
		{
			if( value is CowType cowType )
			{
				return GetImageByCowType( cowType );
			}

			var cow = value as Cow;
			if( cow != null )
			{
				int image = GetImageByCowType( cow.CowType );

				// The status check runs after the type lookup and wins over it. For example, a
				// sold Bull gets Cow_Sold_White, not Cow_Bull_Blue.
				switch( cow.Status )
				{
					case CowStatus.Dead:
						return Resource.Drawable.Cow_Dead_Purple;
					case CowStatus.Sold:
						return Resource.Drawable.Cow_Sold_White;
				}

				return image;
			}

			return 0;
		}

		private int GetImageByCowType( CowType cowType )
		{
			switch( cowType )
			{
				case CowType.Bull:
					return Resource.Drawable.Cow_Bull_Blue;
				case CowType.Steer:
					return Resource.Drawable.Cow_Steer_Blue;
				case CowType.HeifBarren:
					return Resource.Drawable.Cow_HeifBarren_Blue;
				// Any type other than Bull, Steer and HeifBarren falls back to the plain blue cow
				// icon.
				default:
					return Resource.Drawable.Cow_Blue;
			}
		}
	}
}
