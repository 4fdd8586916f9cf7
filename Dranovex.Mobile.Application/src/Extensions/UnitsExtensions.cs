/*
 * Converts pound weights to kilograms when the user's system is metric and leaves them as pounds
 * otherwise. The int and float overloads go through the decimal one.
 */
using System;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Models;
using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Application.Extensions
{
	public static class UnitsExtensions
	{
		public static decimal WeightInUserSystem(this decimal pounds)
		{
			// Morpheus API use only pounds
			return UserViewModel.MeasurementSystem == MeasurementSystemType.Metric ? pounds.ToKilograms() : pounds;
		}

		public static int WeightInUserSystem(this int pounds)
		{
			// Morpheus API use only pounds
			return Convert.ToInt32(Convert.ToDecimal(pounds).WeightInUserSystem());
		}

		public static float WeightInUserSystem(this float pounds)
		{
			// Morpheus API use only pounds
			return Convert.ToSingle(Convert.ToDecimal(pounds).WeightInUserSystem());
		}

		public static decimal GetRound(this decimal pounds)
		{
			return decimal.Round(pounds, 0, MidpointRounding.AwayFromZero);
		}
	}

}
