/*
 * Holds the state of a single-value entry dialog and validates the text assigned to Description.
 * The setter reads ItemNumber, ValueType and Constraint, so those must be set before Description
 * is assigned. Text values are cut to a maximum length, while Integer and Float values are parsed
 * and checked against the constraint's bounds. Results are published through ShowError,
 * ErrorMessage and DisableOk, whose change notifications the setter raises by hand.
 */
using System;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Models.Herd;
using MvvmCross.Navigation;
using System.Globalization;
using Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal;
using ItemConstraints = Dranovex.Mobile.Data.Entities.ItemConstraints;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class DialogInputParameters : MorpheusDialogParameters
    {
        /// <summary>
        /// Length limit for non-numeric text when the constraint's MaximumLength is 0.
        /// </summary>
        const int MaxContraintByDefault = 16;
        string _description;


        public EventItemChangeViewModel CurrentEvent { get; set; }

        public int ItemIndex { get; set; }

        public CalfItemViewModel CalfItem { get; set; }
        
        public AddAnimalItemViewModel AddAnimalItem { get; set; }
        
        public CDatOptionItemViewModel CDatOptionItem { get; set; }
        
        public StandardItemNumber ItemNumber { get; set; }

        public ItemEntryType EntryType { get; set; }

        public ItemValueType ValueType { get; set; }

        public ItemConstraints Constraint { get; set; }

        public bool ShowError { get; set; }

        public string ErrorMessage { get; set; }
        
        public string Description { 
            get 
            { 
                return _description; 
            }
            set 
            {
                // Commas become dots for every item except BCS, so "3,5" is stored as "3.5" and
                // later parses under the invariant culture.
                if (ItemNumber != StandardItemNumber.BCS)
                    value = value.Replace(",", ".");

                if (ValueType != ItemValueType.Integer && ValueType != ItemValueType.Float) {

                    // A MaximumLength of 0 falls back to 16; for example, a 20-character text with
                    // MaximumLength 0 keeps only its first 16 characters.
                    int? maximum = Constraint?.MaximumLength != 0 ? Constraint?.MaximumLength : MaxContraintByDefault;
                    if (value.Length > maximum) {
                        _description = value.Substring(0, (int)maximum);
                    }
                    else {
                        _description = value;
                    }
                    
                } else {                    
                    _description = value;

                    // A lone minus sign cannot be parsed, so it is kept with OK disabled and the
                    // range checks are skipped until more characters follow.
                    if (value == "-")
                    {
                        _description = value;
                        DisableOk = true;
                        OnPropertyChanged(nameof(DisableOk));
                        OnPropertyChanged(nameof(Description));
                        OnPropertyChanged(nameof(ShowError));
                        return;
                    }                     
                    try {
                        if (ValueType == ItemValueType.Integer)
                        {
                            // Flags empty input, values outside MinimumValue..MaximumValue, and a
                            // minus followed by zero such as "-05"; with bounds 1 and 10, "12"
                            // fails because 12 > 10.
                            ShowError = string.IsNullOrEmpty(value) || (Constraint?.MinimumValue != null && Convert.ToInt64(Constraint.MinimumValue) > int.Parse(value))
                                              || (Constraint?.MaximumValue != null && int.Parse(value) > Convert.ToInt64(Constraint.MaximumValue))
                                              || (value.Length > 1 && value.StartsWith("-") && value.Substring(1, 1) == "0");
                        } else {        
                            ShowError = string.IsNullOrEmpty(value) || (Constraint?.MinimumValue != null && Convert.ToDecimal(Constraint.MinimumValue, CultureInfo.InvariantCulture) > Decimal.Parse(value, CultureInfo.InvariantCulture))
                                              || (Constraint?.MaximumValue != null && Decimal.Parse(value, CultureInfo.InvariantCulture) > Convert.ToDecimal(Constraint.MaximumValue, CultureInfo.InvariantCulture));
                        }
                        DisableOk = ShowError;
                    }
                    catch (Exception) {
                        // When int.Parse, Decimal.Parse or a bound conversion throws, for example
                        // on an integer beyond the int range, the value counts as an error.
                        ShowError = true;
                        DisableOk = true;
                    }

                    // The message reads Constraint.MinimumValue and MaximumValue when a Constraint
                    // is set, and leaves them empty otherwise.
                    if (ShowError && !string.IsNullOrEmpty(value))
                    {
                        ErrorMessage = string.Format(LocalizedResources.Batch_Entry_Error_Integer_Constraint, Constraint?.MinimumValue, Constraint?.MaximumValue);
                        OnPropertyChanged(nameof(ShowError));
                        OnPropertyChanged(nameof(ErrorMessage));
                        OnPropertyChanged(nameof(DisableOk));
                        // Returns without raising a change for Description itself; the edit dialog
                        // still refreshes because it re-raises Configuration on any property
                        // change.
                        return;
                    }
                    else 
                    {
                        // Empty input, though flagged above, ends here with no error and OK
                        // enabled, which suits the edit dialog treating an empty description as
                        // removing the item.
                        ShowError = false;
                        DisableOk = false;
                        ErrorMessage=string.Empty;
                        OnPropertyChanged(nameof(ShowError));
                        OnPropertyChanged(nameof(ErrorMessage));
                        OnPropertyChanged(nameof(DisableOk));
                    }
                }
                
                OnPropertyChanged(nameof(Description)); 
            }
        }

        /// <summary>
        /// Plain auto-property; the Description setter raises its change notification explicitly.
        /// </summary>
        public bool DisableOk { get; set; }        
    }
}
