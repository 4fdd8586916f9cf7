/*
 * Turns one CowItem into the text shown for it on a cow card or a worklist row. The constructor
 * copies the item's name, type and number and computes Value once through ParseItemValue. In
 * worklist mode, a JSON display value is first reduced to its SireDefault property. A non-null
 * display value is used as is unless the item is a date, in which case it is reformatted;
 * otherwise the raw Value is formatted by type, with weights converted when stored in KG. The
 * pregnancy flag passed in decides what the DUE item shows, and any exception yields an empty
 * string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NodaTime;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels
{
	public class CowItemViewModel : BaseViewModel
	{
		/// <summary>
		/// Shown when no value can be produced, and for DUE when the cow is not pregnant.
		/// </summary>
		private const string DefaultValue = "-";
		private readonly ItemDisplayModes _displayMode;
		private readonly int _itemType;
		private bool _isPregnant;
		/// <summary>
		/// Item-definition types whose float values get two decimals; every other type gets one.
		/// </summary>
		private IList<int> _typesFloatWithFormatDoubleDigit = new List<int> { 12, 22 };

		private static class KnownItemTypes
		{
			public const string Date = "Date";
			public const string Float = "Float";
		}

		private static class KnownPropertyNames
		{
			public const string SireDefault = "SireDefault";
			public const string Due = "DUE";
		}

		public enum ItemDisplayModes
		{
			CowCard,
			Worklist
		}

		public CowItemViewModel(IMorpheusNavigationService navigationService, CowItem item, int cowItemDefinition,
			ItemDisplayModes displayMode = ItemDisplayModes.CowCard, bool isPregnantValue = false)
		{
			NavigationService = navigationService;
			_displayMode = displayMode;
			Title = item.Name;
			_itemType = cowItemDefinition;
			_isPregnant = isPregnantValue;
			// Must run after _displayMode, _isPregnant and NavigationService are set, because
			// ParseItemValue reads all three.
			Value = ParseItemValue(item);
			Type = item.Type;
			ItemNumber = item.ItemNumber;
		}

        public int ItemNumber { get; }
        public string Type { get; }
		public string Title { get; }
		public string Value { get; }
        public Dictionary<string, string> ItemDisplayValues { get; private set; }
		protected string ParseItemValue(CowItem item)
		{
			try
			{
			    #region [SireDefault Json String]
			    // The extracted value is written back to the caller's CowItem; a missing property
			    // or failed parse leaves DisplayValue as an empty string, not null.
			    if (_displayMode == ItemDisplayModes.Worklist && IsJsonString(item.DisplayValue))
			    {
			        if (item.DisplayValue.Contains(KnownPropertyNames.SireDefault))
			        {
			            var newItemDisplayValue = GetParsedValue(item.DisplayValue, KnownPropertyNames.SireDefault); //Key - SireDefault
			            item.DisplayValue = newItemDisplayValue;
			        }
			    }
			    #endregion

                if (item.DisplayValue != null)
                {
                    if (item.Type != KnownItemTypes.Date)
                        return item.DisplayValue;
                    if (item.Name == KnownPropertyNames.Due)
                    {
                        // DUE takes its date from Value and shows it only when pregnant; if Value
                        // does not parse, the code falls through to reformatting DisplayValue.
                        if (DateTimeOffset.TryParse(item.Value, out var dueDate))
                            return _isPregnant
                                ? dueDate.ToString(UserViewModel.ShortDateFormat)
                                : item.DisplayValue ?? DefaultValue;
                    }
                    // A parseable date is shifted into the current dairy's time zone before
                    // formatting; unparseable text is returned unchanged.
                    return DateTimeOffset.TryParse(item.DisplayValue, out var dateTimeOffset)
                        ? Instant.FromDateTimeOffset(dateTimeOffset)
                            .InZone(NavigationService.CurrentDairy.TimeZone)
                            .ToDateTimeOffset()
                            .ToString(UserViewModel.ShortDateFormat)
                        : item.DisplayValue ?? DefaultValue;
                }
				var itemValue = string.Empty;

				switch (item.Type)
				{
					case KnownItemTypes.Date:
						// Raw dates are formatted without the dairy time-zone shift used above.
						if (DateTimeOffset.TryParse(item.Value, out var offsetResult))
                            itemValue = offsetResult.ToString(UserViewModel.ShortDateFormat);
						break;
					case KnownItemTypes.Float:
						if (float.TryParse(item.Value, out var result))
						{
							if (item.UnitOfMeasure == ItemUnitOfMeasure.KG)
								result = result.WeightInUserSystem();
							// Example: 3.456 becomes "3.46" for types 12 and 22, and "3.5" for any
							// other type.
							itemValue = _typesFloatWithFormatDoubleDigit.Contains(_itemType)
								? $"{result:F2}"
								: $"{result:F1}";
						}

						break;
					default:
						// For KG values, Convert.ToInt32 throws on text such as "12.5", which
						// sends control to the catch.
						itemValue = item.UnitOfMeasure == ItemUnitOfMeasure.KG
                            ? Convert.ToInt32(item.Value).WeightInUserSystem().ToString()
							: item.Value;
						break;
				}

				if (item.Name == KnownPropertyNames.Due)
				{
					return _isPregnant ? itemValue : DefaultValue;
				}

				// Empty or whitespace results show as "-".
				return string.IsNullOrWhiteSpace(itemValue) ? DefaultValue : itemValue;
			}
			catch
			{
				return string.Empty;
			}
		}

        /// <summary>
        /// A shape check only: non-blank, longer than two characters, first character '{' and last
        /// '}'; "{}" and text with leading spaces are rejected, and the content is not validated.
        /// </summary>
        private bool IsJsonString(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) { return false; }

            if (!(text.Length > 2)) { return false; } //not empty

            if (!text[0].ToString().Equals("{")) { return false; } //starts with '{'

            if (!text[text.Length - 1].ToString().Equals("}")) { return false; } //ends with '}'

            return true;
        }
        /// <summary>
        /// Returns the named property's string form, or an empty string when it is absent; parse or
        /// cast failures are logged and also give an empty string.
        /// </summary>
        private string GetParsedValue(string text, string propertyName)
        {
            var parsedValue = string.Empty;
            try
            {
                var tokenObject = JToken.Parse(text);
                var jObject = (JObject) JToken.FromObject(tokenObject);
                jObject.TryGetValue(propertyName, out var jIndexToken);

                parsedValue = jIndexToken?.ToString() ?? string.Empty;
            }
            catch (Exception ex)
            {
                NavigationService.FirebaseTracker.LogException(ex, NavigationService.GetExceptionInfo());
                parsedValue = string.Empty;
            }
            return parsedValue;
        }
    }
}
