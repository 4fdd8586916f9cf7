/*
 * Builds the item view models for the add-animal screens and opens the editor that fits each item.
 * The static methods share state: PrepopulateRequiredItemsInformation loads the next cow number,
 * the item definitions and the source-farm, breed and reproduction-status choices into static
 * fields, and the reproduction-status and optional lists built later read those fields, so it must
 * run first for the dairy. CreateItemConstraintsByItemId turns each item number into constraints,
 * taking limits from the loaded definitions or from per-value-type fallbacks. The instance method
 * ShowEditor then routes an item by entry type and value type to a navigation helper, which hands
 * the item and its settings to the chosen screen. The static herd service is set by the
 * constructor, so an instance must exist before any static loader runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Navigation;
using NodaTime;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using ItemConstraints = Dranovex.Mobile.Data.Entities.ItemConstraints;

namespace Dranovex.Mobile.Application.ViewModels.Cohs
{
    /// <summary>
    /// Mixes static state, shared by every instance and caller, with per-instance navigation
    /// services. The Prepopulate methods and the constraint builder are static, while only the
    /// editor routing and the navigation helpers need an instance.
    /// </summary>
    public class CohsHelper
    {
        /// <summary>
        /// Breed default from the separately loaded breed definition. It is null when that
        /// definition or its constraints are missing, and it stays set between calls until the next
        /// required-items load replaces it.
        /// </summary>
        private static object _breedDefaultValue;
        /// <summary>
        /// Cache for the optional items list. Null means not built yet, so the next
        /// PrepopulateOptionalItemsInformation call builds it.
        /// </summary>
        private static List<AddAnimalItemViewModel> _optionalItems;

        /// <summary>
        /// Used only by SelectPenCommandExecuteAsync, to list the pens offered for the PEN item.
        /// </summary>
        private readonly IBatchEntryService _batchEntryService;
        private readonly IDairyService _dairyService;
        /// <summary>
        /// Gives the navigation used by every editor helper and the current cow whose display
        /// number goes into the text-prompt title.
        /// </summary>
        private readonly IMorpheusNavigationService _morpheusNavigationService;
        /// <summary>
        /// Starts empty, so any constraints built before the first required-items load fall through
        /// to the value-type fallbacks.
        /// </summary>
        private static IList<ItemEntryDefinition> _itemsEntryDefinitions = new List<ItemEntryDefinition>();
        /// <summary>
        /// Replaced on each required-items load. The cached optional list keeps a reference to
        /// whichever list was current when it was built.
        /// </summary>
        private static IList<ChoiceDefinition> _sourceFarmChoices = new List<ChoiceDefinition>();
        private static IList<ChoiceDefinition> _breedChoices = new List<ChoiceDefinition>();
        /// <summary>
        /// Can become null after a load when the RC definition or its Choices is missing.
        /// </summary>
        private static IList<ChoiceDefinition> _rcChoices = new List<ChoiceDefinition>();
        private static IHerdService _herdService = null;

        public static async Task<List<AddAnimalItemViewModel>> PrepopulateRequiredItemsInformation(ulong dairyId)
        {
            // Gives the proposed number for the new animal, used below as both value and display
            // value of the ID item.
            var tempCowNumber = await _herdService.GetNextCowNumberAsync(dairyId);
            // Loaded here so the optional items built later can offer these farms as a pick-list.
            _sourceFarmChoices = await CreateSourceFarmChoices(dairyId);
            // Item definitions must be loaded before any CreateItemConstraintsByItemId call,
            // because that lookup reads this static list; constraints built earlier fall back to
            // the per-value-type defaults.
            _itemsEntryDefinitions = _herdService.LoadItemsDefinitions();
            // Breed choices and default come from this per-dairy lookup, not from the general
            // definitions list loaded above.
            var breedDefinition = await _herdService.LoadItemDefinitionsByItemId(dairyId, (int)StandardItemNumber.CBRD);
            // A missing breed definition leaves the choices null, and the breed pick-list then
            // opens with no options.
            _breedChoices = breedDefinition?.Choices;
            // Stored statically before the breed constraints are built, because
            // CreateItemConstraintsByItemId takes the breed default from this field rather than
            // from the general definitions list.
            _breedDefaultValue = breedDefinition?.Constraints?.DefaultValue;
            // If CBRD is not in the loaded definitions, the String fallback applies: the default
            // becomes an empty string and _breedDefaultValue is not used, so the breed item below
            // starts with an empty Value and DisplayValue.
            var breedConstraints = CreateItemConstraintsByItemId((int)StandardItemNumber.CBRD, ItemValueType.String);
            // Loaded by item number for this dairy, like the breed definition, and read only for
            // its choices.
            var rcDefinition = await _herdService.LoadItemDefinitionsByItemId(dairyId, (int)StandardItemNumber.RC);
            // Only reproduction-status choices whose value parses to an integer from 1 to 6 are
            // kept. A value that is not an integer string throws FormatException, and a null
            // Choices list leaves the result null rather than empty.
            _rcChoices = rcDefinition?.Choices
                .Where(c => int.Parse(c.Value.ToString()) >= 1 && int.Parse(c.Value.ToString()) <= 6)
                .ToList();
            // Built fresh on each call in the order ID, PEN, birth date, breed. Only the ID and
            // breed items get an initial value; PEN and birth date start empty.
            List<AddAnimalItemViewModel> requiredItems = new List<AddAnimalItemViewModel>
            {
                new AddAnimalItemViewModel
                {
                    // The same number fills both the shown and the stored value, so the ID field
                    // opens already filled in.
                    Value = tempCowNumber,
                    DisplayValue = tempCowNumber,
                    Label = LocalizedResources.Add_Animal_ID,
                    ItemDefinition = new ItemEntryDefinition
                    {
                        ValueType = ItemValueType.Integer,
                        EntryType = ItemEntryType.Number,
                        ItemName = StandardItemNumber.ID.ToString(),
                        Label = LocalizedResources.Add_Animal_ID,
                        ItemNumber = (int)StandardItemNumber.ID,
                        Value = tempCowNumber,
                        Constraints = CreateItemConstraintsByItemId((int)StandardItemNumber.ID, ItemValueType.Integer)
                    }
                },
                new AddAnimalItemViewModel
                {
                    Label = LocalizedResources.Add_Animal_PEN,
                    ItemDefinition = new ItemEntryDefinition
                    {
                        ValueType = ItemValueType.Integer,
                        EntryType = ItemEntryType.Pen,
                        ItemName = StandardItemNumber.PEN.ToString(),
                        Label = LocalizedResources.Add_Animal_PEN,
                        ItemNumber = (int)StandardItemNumber.PEN,
                        Constraints = CreateItemConstraintsByItemId((int)StandardItemNumber.PEN, ItemValueType.Integer)
                    }
                },
                new AddAnimalItemViewModel
                {
                    Label = LocalizedResources.Add_Animal_Birthdate,
                    ItemDefinition = new ItemEntryDefinition
                    {
                        ValueType = ItemValueType.DateTime,
                        EntryType = ItemEntryType.Number,
                        ItemName = StandardItemNumber.BDAT.ToString(),
                        Label = LocalizedResources.Add_Animal_Birthdate,
                        ItemNumber = (int)StandardItemNumber.BDAT,
                        Constraints = CreateItemConstraintsByItemId((int)StandardItemNumber.BDAT, ItemValueType.DateTime)
                    }
                },
                new AddAnimalItemViewModel
                {
                    Label = LocalizedResources.Add_Animal_Breed,
                    Value = breedConstraints.DefaultValue,
                    DisplayValue = breedConstraints.DefaultValue?.ToString(),
                    ItemDefinition = new ItemEntryDefinition
                    {
                        ValueType = ItemValueType.String,
                        EntryType = ItemEntryType.Picklist,
                        Value = breedConstraints.DefaultValue,
                        ItemName = LocalizedResources.Add_Animal_Breed,
                        Label = LocalizedResources.Add_Animal_Breed,
                        ItemNumber = (int)StandardItemNumber.CBRD,
                        Constraints = breedConstraints,
                        Choices =  _breedChoices
                    }
                }
            };
            // A new list each time, unlike the optional items, so earlier edits to these view
            // models do not carry over.
            return requiredItems;
        }

        /// <summary>
        /// Reads the static reproduction-status choices, so it shows an empty pick-list unless
        /// PrepopulateRequiredItemsInformation has run first for the dairy.
        /// </summary>
        public static List<AddAnimalItemViewModel> PrepopulateReproductionStatusItemsInformation()
        {
            // Built fresh on each call in the order RC, LACT, AGE_MONTHS, using the static choices
            // and definitions as they stand now.
            List<AddAnimalItemViewModel> requiredItems = new List<AddAnimalItemViewModel>
            {
                new AddAnimalItemViewModel
                {
                    // RC is a pick-list of the filtered choices; when _rcChoices is null,
                    // SelectPicklistCommandExecuteAsync shows an empty option list.
                    Label = LocalizedResources.Add_Animal_RPRO,
                    ItemDefinition = new ItemEntryDefinition
                    {
                        ValueType = ItemValueType.Integer,
                        EntryType = ItemEntryType.Picklist,
                        ItemName = LocalizedResources.Add_Animal_RPRO,
                        Label = LocalizedResources.Add_Animal_RPRO,
                        ItemNumber = (int)StandardItemNumber.RC,
                        Constraints = CreateItemConstraintsByItemId((int)StandardItemNumber.RC, ItemValueType.Integer),
                        Choices = _rcChoices
                    }
                },
                new AddAnimalItemViewModel
                {
                    Label = LocalizedResources.Add_Animal_LACT,
                    ItemDefinition = new ItemEntryDefinition
                    {
                        ValueType = ItemValueType.Integer,
                        EntryType = ItemEntryType.String,
                        ItemName = StandardItemNumber.LACT.ToString(),
                        Label = LocalizedResources.Add_Animal_LACT,
                        ItemNumber = (int)StandardItemNumber.LACT,
                        Constraints = CreateItemConstraintsByItemId((int)StandardItemNumber.LACT, ItemValueType.Integer)
                    }
                },
                new AddAnimalItemViewModel
                {
                    Label = LocalizedResources.Add_Animal_AGE,
                    ItemDefinition = new ItemEntryDefinition
                    {
                        ValueType = ItemValueType.DateTime,
                        EntryType = ItemEntryType.Number,
                        ItemName = StandardItemNumber.AGE_MONTHS.ToString(),
                        Label = LocalizedResources.Add_Animal_AGE,
                        ItemNumber = (int)StandardItemNumber.AGE_MONTHS,
                        Constraints = CreateItemConstraintsByItemId((int)StandardItemNumber.AGE_MONTHS, ItemValueType.DateTime)
                    }
                }
            };

            // For example, LACT has a String entry type with an Integer value, so ShowEditor opens
            // the text prompt for it, while AGE_MONTHS, a Number entry with a DateTime value,
            // opens the date picker.
            return requiredItems;
        }

        /// <summary>
        /// Returns the same cached list on every call until ClearOptionalItemsInformation resets
        /// it, so edits to these view models carry over between calls, and the source-farm and
        /// breed choices stay those present when the list was first built.
        /// </summary>
        public static List<AddAnimalItemViewModel> PrepopulateOptionalItemsInformation()
        {
            // Returns the cached instance as is, so a new dairy load leaves the list unchanged
            // until ClearOptionalItemsInformation runs.
            if(_optionalItems != null)
                return _optionalItems;
            
            // Nine items, in the order EID, REG, BNAME, source farm, DID, DREG, DBRD, DNAME, SID.
            // Only DNAME sets its constraints by hand, and the source-farm item is given no
            // constraints here.
            _optionalItems = new List<AddAnimalItemViewModel>
            {
                new AddAnimalItemViewModel
                {
                    // EID is a Long value entered as a String entry, so ShowEditor sends it to the
                    // text prompt. Without a loaded definition it gets the shared Long/String
                    // fallback, with an empty-string default and not required.
                    Label = LocalizedResources.Add_Animal_EID,
                    ItemDefinition = new ItemEntryDefinition
                    {
                        ValueType = ItemValueType.Long,
                        EntryType = ItemEntryType.String,
                        ItemName = StandardItemNumber.EID.ToString(),
                        Label = LocalizedResources.Add_Animal_EID,
                        ItemNumber = (int)StandardItemNumber.EID,
                        Constraints = CreateItemConstraintsByItemId((int)StandardItemNumber.EID, ItemValueType.Long)
                    }
                },
                new AddAnimalItemViewModel
                {
                    Label = LocalizedResources.Add_Animal_REG,
                    ItemDefinition = new ItemEntryDefinition
                    {
                        ValueType = ItemValueType.Long,
                        EntryType = ItemEntryType.String,
                        ItemName = StandardItemNumber.REG.ToString(),
                        Label = LocalizedResources.Add_Animal_REG,
                        ItemNumber = (int)StandardItemNumber.REG,
                        Constraints = CreateItemConstraintsByItemId((int)StandardItemNumber.REG, ItemValueType.Long)
                    }
                },
                new AddAnimalItemViewModel
                {
                    Label = LocalizedResources.Add_Animal_BNAME,
                    ItemDefinition = new ItemEntryDefinition
                    {
                        ValueType = ItemValueType.String,
                        EntryType = ItemEntryType.String,
                        ItemName = StandardItemNumber.BNAME.ToString(),
                        Label = LocalizedResources.Add_Animal_BNAME,
                        ItemNumber = (int)StandardItemNumber.BNAME,
                        Constraints = CreateItemConstraintsByItemId((int)StandardItemNumber.BNAME,ItemValueType.String),

                    }
                },
                new AddAnimalItemViewModel
                {
                    Label = LocalizedResources.Add_Animal_Source_Farm,
                    ItemDefinition = new ItemEntryDefinition
                    {
                        ValueType = ItemValueType.Integer,
                        EntryType = ItemEntryType.Picklist,
                        ItemName = LocalizedResources.Add_Animal_Source_Farm,
                        Label = LocalizedResources.Add_Animal_Source_Farm,
                        ItemNumber = 2021,
                        Choices = _sourceFarmChoices
                    }
                },
                new AddAnimalItemViewModel
                {
                    Label = LocalizedResources.Add_Animal_DID,
                    ItemDefinition = new ItemEntryDefinition
                    {
                        ValueType = ItemValueType.String,
                        EntryType = ItemEntryType.Group,
                        ItemName = StandardItemNumber.SIRE.ToString(),
                        Label = LocalizedResources.Add_Animal_DID,
                        ItemNumber = (int)StandardItemNumber.SIRE,
                        Constraints = CreateItemConstraintsByItemId((int)StandardItemNumber.SIRE, ItemValueType.Integer),

                    }
                },
                new AddAnimalItemViewModel
                {
                    Label = LocalizedResources.Add_Animal_DREG,
                    ItemDefinition = new ItemEntryDefinition
                    {
                        ValueType = ItemValueType.Long,
                        EntryType = ItemEntryType.String,
                        ItemName = StandardItemNumber.REG_FATHER.ToString(),
                        Label = LocalizedResources.Add_Animal_DREG,
                        ItemNumber = (int)StandardItemNumber.REG_FATHER,
                        Constraints = CreateItemConstraintsByItemId((int)StandardItemNumber.REG_FATHER, ItemValueType.Long)
                    }
                },
                new AddAnimalItemViewModel
                {
                    Label = LocalizedResources.Add_Animal_DBRD,
                    ItemDefinition = new ItemEntryDefinition
                    {
                        ValueType = ItemValueType.String,
                        EntryType = ItemEntryType.Picklist,
                        ItemName = LocalizedResources.Add_Animal_DBRD,
                        Label = LocalizedResources.Add_Animal_DBRD,
                        ItemNumber = 9,
                        Constraints = CreateItemConstraintsByItemId((int)StandardItemNumber.REG_FATHER, ItemValueType.String),
                        Choices = _breedChoices,
                    }
                },
                new AddAnimalItemViewModel
                {
                    Label = LocalizedResources.Add_Animal_DNAME,
                    ItemDefinition = new ItemEntryDefinition
                    {
                        ValueType = ItemValueType.String,
                        EntryType = ItemEntryType.String,
                        ItemName = StandardItemNumber.SIRE_NAME.ToString(),
                        Label = LocalizedResources.Add_Animal_DNAME,
                        ItemNumber = (int)StandardItemNumber.SIRE_NAME,
                        Constraints = new ItemConstraints
                        {
                            DefaultValue = string.Empty,
                            MinimumLength = 0,
                            IsRequired = false
                        }

                    }
                },
                new AddAnimalItemViewModel
                {
                    Label = LocalizedResources.Add_Animal_SID,
                    ItemDefinition = new ItemEntryDefinition
                    {
                        ValueType = ItemValueType.Boolean,
                        EntryType = ItemEntryType.CowSearch,
                        ItemName = StandardItemNumber.DAM.ToString(),
                        Label = LocalizedResources.Add_Animal_SID,
                        ItemNumber = (int)StandardItemNumber.DAM,
                        Constraints = CreateItemConstraintsByItemId((int)StandardItemNumber.DAM, ItemValueType.Boolean)

                    }
                }
            };

            // The caller receives the cached list itself, not a copy, so changes made through it
            // show up on the next call.
            return _optionalItems;
        }

        /// <summary>
        /// Drops the cached optional items so the next PrepopulateOptionalItemsInformation call
        /// rebuilds them from the current static choices and definitions.
        /// </summary>
        public static void ClearOptionalItemsInformation()
        {
            // Only the optional list is reset; the static choices, definitions and breed default
            // stay as loaded.
            _optionalItems = null;
        }

        /// <summary>
        /// Chooses the editor screen for an item. String and Number entries are routed further by
        /// value type, and an unrecognised or null entry type falls back to the text prompt.
        /// </summary>
        public void ShowEditor(ItemEntryDefinition itemDefinition, AddAnimalItemViewModel addAnimalItem = null)
        {
            // A null definition makes the switch value null, which matches no case and lands in
            // the default branch.
            switch (itemDefinition?.EntryType)
            {
                case ItemEntryType.String:
                case ItemEntryType.Number:
                    // Only String and Number entries look at the value type; every other entry
                    // type picks its screen from the entry type alone.
                    switch (itemDefinition?.ValueType)
                    {
                        // For example, the BDAT item is a Number entry with a DateTime value and a
                        // number other than CDAT, so it opens the date picker with the add-animal
                        // item attached.
                        case ItemValueType.DateTime:
                            // A DateTime item with the BRED_CD number opens the conception-date
                            // screen, which takes no add-animal item; every other DateTime item
                            // opens the date picker.
                            if (itemDefinition.ItemNumber == (int)StandardItemNumber.CDAT)
                                SelectCDateCommandExecuteAsync(itemDefinition);
                            else
                                DatePromptCommand(itemDefinition, addAnimalItem);
                            break;
                        // TimeSpan values get the time picker, and the chosen value travels back
                        // through the attached add-animal item.
                        case ItemValueType.TimeSpan:
                            TimePromptCommand(itemDefinition, addAnimalItem);
                            break;

                        // Integer, Long, String, Boolean and any other value type go to the text
                        // prompt. For example, the ID item, a Number entry with an Integer value,
                        // opens the edit dialog.
                        default:
                            SelectPromptCommandExecuteAsync(itemDefinition, addAnimalItem);
                            break;
                    }
                    break;
                // Picklist, Switch, Date, Slider and Boolean entries all share the option-list
                // screen, which is fed from the definition's Choices.
                case ItemEntryType.Picklist:
                case ItemEntryType.Switch:
                case ItemEntryType.Date:
                case ItemEntryType.Slider:
                case ItemEntryType.Boolean:
                    SelectPicklistCommandExecuteAsync(itemDefinition, addAnimalItem);
                    break;
                // CowSearch entries open the sire search, and Group entries open the cow search
                // through SelectDamCommandExecuteAsync. In this file the SID item is CowSearch and
                // the DID item is Group.
                case ItemEntryType.CowSearch:
                    SelectSireCommandExecuteAsync(addAnimalItem);
                    break;
                // PEN items ignore the definition's Choices and get a list built from the current
                // pens.
                case ItemEntryType.Pen:
                    SelectPenCommandExecuteAsync(itemDefinition, addAnimalItem);
                    break;
                case ItemEntryType.Group:
                    SelectDamCommandExecuteAsync(addAnimalItem);
                    break;
                // Covers any entry type not listed, and a null definition; the text prompt then
                // needs the definition, since its casts read the definition's fields.
                default:
                    SelectPromptCommandExecuteAsync(itemDefinition, addAnimalItem);
                    break;
            }
        }

        /// <summary>
        /// Builds constraints for an item number from the loaded definitions. A required flag is
        /// forced per item: TAG, PEN, REPRODUCTION_STATUS, BIRTH, AGE_MONTHS, LACTATION_NUMBER and
        /// BREED are required, and any other number found in the definitions is optional.
        /// </summary>
        private static ItemConstraints CreateItemConstraintsByItemId(int itemNumber, ItemValueType valueType)
        {
            // The first definition with a matching number wins, and duplicates are ignored. When
            // there is no match, constraint is null and the valueType fallback below applies.
            var constraint = _itemsEntryDefinitions.Where(x => x.ItemNumber == itemNumber)
                ?.FirstOrDefault()?.Constraints;
            // Found definitions are copied into a new ItemConstraints, so the loaded definition's
            // object is not changed when IsRequired is overridden.
            if (constraint != null)
            {
                // The item number alone chooses the case here; the valueType argument is only used
                // when no definition is found.
                switch (itemNumber)
                {
                    // ID, PEN and RC keep all five loaded limits and defaults, and only IsRequired
                    // is forced to true.
                    case (int)StandardItemNumber.ID:
                    case (int)StandardItemNumber.PEN:
                    case (int)StandardItemNumber.RC:
                        return new ItemConstraints
                        {
                            DefaultValue = constraint.DefaultValue,
                            MaximumValue = constraint.MaximumValue,
                            MinimumValue = constraint.MinimumValue,
                            MaximumLength = constraint.MaximumLength,
                            MinimumLength = constraint.MinimumLength,
                            IsRequired = true
                        };
                    // Uses the current UTC time as the ceiling, taken when the constraints are
                    // built, so it does not move later. Length limits are not copied for these
                    // dates.
                    case (int)StandardItemNumber.BDAT:
                    case (int)StandardItemNumber.AGE_MONTHS:
                        return new ItemConstraints
                        {
                            DefaultValue = constraint.DefaultValue,
                            MaximumValue = DateTimeOffset.UtcNow,
                            MinimumValue = constraint.MinimumValue,
                            IsRequired = true
                        };
                    
                    // Lactation ignores the loaded definition and is fixed to a range of 1 to 25
                    // with a default of 1.
                    case (int)StandardItemNumber.LACT:
                        // Replaces the loaded values entirely. For example, a definition with
                        // limits 0 to 99 still gives LACT a range of 1 to 25 with default 1.
                        // Without any definition, LACT falls to the Integer fallback instead,
                        // giving 0 to int.MaxValue with default 0 and not required.
                        return new ItemConstraints
                        {
                            DefaultValue = 1,
                            MinimumValue = 1,
                            MaximumValue = 25,
                            IsRequired = true
                        };
                    // Breed keeps the loaded min and max but takes its default from the separately
                    // loaded breed definition in _breedDefaultValue.
                    case (int)StandardItemNumber.CBRD:
                        // When _breedDefaultValue is null, the breed item starts with a null value
                        // and an empty display value.
                        return new ItemConstraints
                        {
                            DefaultValue = _breedDefaultValue,
                            MaximumValue = constraint.MaximumValue,
                            MinimumValue = constraint.MinimumValue,
                            MaximumLength = constraint.MaximumLength,
                            MinimumLength = constraint.MinimumLength,
                            IsRequired = true
                        };
                   
                    // Every other defined item keeps all loaded limits and default, and is forced
                    // to optional even if the definition says required.
                    default:
                        return new ItemConstraints
                        {
                            DefaultValue = constraint.DefaultValue,
                            MaximumValue = constraint.MaximumValue,
                            MinimumValue = constraint.MinimumValue,
                            MinimumLength = constraint.MinimumLength,
                            MaximumLength = constraint.MaximumLength,
                            IsRequired = false
                        };
                }
            }
            // Fallbacks apply when no definition exists for the number. For example, an Integer
            // item gets default 0 and a range of 0 to int.MaxValue, and a DateTime item gets only
            // a "now" ceiling and is required.
            switch (valueType)
            {
                // Integer fallback, used for example by PEN when no PEN definition is loaded:
                // default 0, range 0 to int.MaxValue, not required.
                case ItemValueType.Integer:
                    return new ItemConstraints
                    {
                        DefaultValue = 0,
                        MaximumValue = int.MaxValue,
                        MinimumValue = 0,
                        IsRequired = false
                    };
                // No default and no minimum are set, so the date editor starts with no preset
                // value, and the item counts as required.
                case ItemValueType.DateTime:
                    return new ItemConstraints
                    {
                        MaximumValue = DateTimeOffset.UtcNow,
                        IsRequired = true
                    };
                // Long and String share one fallback, with an empty-string default and not
                // required.
                case ItemValueType.Long:
                case ItemValueType.String:
                    return new ItemConstraints
                    {
                        DefaultValue = string.Empty,
                        MaximumValue = 0,
                        MinimumValue = 15,
                        IsRequired = false
                    };
                // Boolean and any other value type get only IsRequired false. For example, the DAM
                // item, a Boolean value, gets this when its definition is missing.
                default:
                    return new ItemConstraints
                    {
                        IsRequired = false
                    };
            }
            
        }

        /// <summary>
        /// Converts the fetched source farms into pick-list choices, with the farm name as label
        /// and the farm number as value. A null result, a missing SuccessValue or an empty list
        /// gives an empty list, never null.
        /// </summary>
        private static async Task<IList<ChoiceDefinition>> CreateSourceFarmChoices(ulong dairyId)
        {
            // The call returns a result wrapper whose SuccessValue holds the farms when the fetch
            // succeeds.
            var sourceFarms = await _herdService.FetchSourceFarmsAsync(dairyId);
            var sourceFarmChoices = new List<ChoiceDefinition>();
            // A null wrapper or a null SuccessValue makes the lifted comparison false, so the loop
            // is skipped.
            if (sourceFarms?.SuccessValue?.Count > 0)
            {
                // Keeps the order in which the service returned the farms.
                foreach (var sf in sourceFarms.SuccessValue)
                {
                    sourceFarmChoices.Add(new ChoiceDefinition
                    {
                        Label = sf.SourceFarmName,
                        Value = sf.SourceFarmNumber
                    });
                }
            }

            return sourceFarmChoices;
        }

        /// <summary>
        /// async void: navigation errors are not observable by the caller, and ShowEditor returns
        /// before the screen closes.
        /// </summary>
        private async void SelectDamCommandExecuteAsync(AddAnimalItemViewModel addAnimalItem)
        {
            // Passes the add-animal item, possibly null, as the parameter of the cow-search
            // screen.
            await _morpheusNavigationService.Navigation.Navigate<CowSearchViewModel, object>(addAnimalItem);
        }        
        
        /// <summary>
        /// Unlike the other helpers, it sends no add-animal item, and it fills Value with the
        /// definition's current value so the screen can show it.
        /// </summary>
        private async void SelectCDateCommandExecuteAsync(ItemEntryDefinition itemDefinition)
        {
            // Entry type falls back to String and value type to the enum default when the
            // definition is null, but the item-number cast still reads the definition's number.
            await _morpheusNavigationService.Navigation.Navigate<ConceptionDateViewModel, object>(new EventChoiceSelection
            {
                Type = itemDefinition?.EntryType ?? ItemEntryType.String,
                ItemNumber = (StandardItemNumber)itemDefinition?.ItemNumber,
                ValueType = itemDefinition?.ValueType ?? default(ItemValueType),
                Constraint = itemDefinition?.Constraints,
                ItemName = itemDefinition?.ItemName,
                Title = itemDefinition?.ItemName,
                Value = itemDefinition?.Value
            });
        }

        /// <summary>
        /// Not awaited: the navigation is started and the method returns at once.
        /// </summary>
        private void DatePromptCommand(ItemEntryDefinition itemDefinition, AddAnimalItemViewModel addAnimalItem = null)
        {
            // Title is the label when an add-animal item is given and the item name otherwise. For
            // example, BDAT opened from the add-animal list shows the birth-date label.
            _morpheusNavigationService.Navigation.Navigate<DatePickerViewModel, EventChoiceSelection>(new EventChoiceSelection
            {
                AddAnimalItem = addAnimalItem,
                Type = (ItemEntryType)itemDefinition?.EntryType,
                ItemNumber = (StandardItemNumber)itemDefinition?.ItemNumber,
                ValueType = (ItemValueType)itemDefinition?.ValueType,
                Constraint = itemDefinition?.Constraints,
                ItemName = itemDefinition?.ItemName,
                Title = addAnimalItem == null ? itemDefinition?.ItemName : itemDefinition?.Label
            });
        }
        
        /// <summary>
        /// Same parameters and title rule as DatePromptCommand, and the navigation is likewise
        /// started without being awaited.
        /// </summary>
        private void TimePromptCommand(ItemEntryDefinition itemDefinition, AddAnimalItemViewModel addAnimalItem = null)
        {
            // The casts from the nullable definition fields require a non-null definition.
            _morpheusNavigationService.Navigation.Navigate<TimePickerViewModel, EventChoiceSelection>(new EventChoiceSelection
            {
                AddAnimalItem = addAnimalItem,
                Type = (ItemEntryType)itemDefinition?.EntryType,
                ItemNumber = (StandardItemNumber)itemDefinition?.ItemNumber,
                ValueType = (ItemValueType)itemDefinition?.ValueType,
                Constraint = itemDefinition?.Constraints,
                ItemName = itemDefinition?.ItemName,
                Title = addAnimalItem == null ? itemDefinition?.ItemName : itemDefinition?.Label
            });
        }

        /// <summary>
        /// When an add-animal item is given, the dialog is titled with the label; otherwise the
        /// title formats the item name with the current cow's display number, and a null current
        /// cow leaves that number empty.
        /// </summary>
        private async void SelectPromptCommandExecuteAsync(ItemEntryDefinition itemDefinition, AddAnimalItemViewModel addAnimalItem = null)
        {
            // Description shows the item's current display value, or an empty string when there is
            // no item or no display value.
            var dialogParameters = new DialogInputParameters
            {
                AddAnimalItem = addAnimalItem,
                Title = addAnimalItem != null ? itemDefinition?.Label : string.Format(LocalizedResources.Item_Edit_Label, itemDefinition.ItemName, _morpheusNavigationService.CurrentCow?.DisplayCowNumber),
                PrimaryActionText = LocalizedResources.Misc_Close.ToUpper(),
                SecondaryActionText = LocalizedResources.Misc_Ok.ToUpper(),
                ItemNumber = (StandardItemNumber)itemDefinition?.ItemNumber,
                ValueType = (ItemValueType)itemDefinition?.ValueType,
                EntryType = (ItemEntryType)itemDefinition?.EntryType,
                Constraint = itemDefinition?.Constraints,
                Description = addAnimalItem?.DisplayValue ?? string.Empty,
            };
            // The dialog result is compared with PrimaryAction, which is labelled with the Close
            // text. The outcome is not acted on in this method.
            var editConfirmed = await _morpheusNavigationService.Navigation.Navigate<EditEntryDialogViewModel, DialogInputParameters, EditEntryDialogViewModel.UserAction>(dialogParameters) == EditEntryDialogViewModel.UserAction.PrimaryAction;
        }


        /// <summary>
        /// Picklist, Switch, Date, Slider and Boolean entries all arrive here with the definition's
        /// own choices.
        /// </summary>
        private async void SelectPicklistCommandExecuteAsync(ItemEntryDefinition itemDefinition, AddAnimalItemViewModel addAnimalItem = null)
        {
            // A null Choices list becomes an empty option list, so the screen always gets a list.
            // Title uses ItemName, which for the breed and source-farm items is the localized
            // label.
            await _morpheusNavigationService.Navigation.Navigate<EventOptionsViewModel, EventChoiceSelection>(new EventChoiceSelection
            {
                AddAnimalItem = addAnimalItem,
                Type = (ItemEntryType)itemDefinition?.EntryType,
                ItemNumber = (StandardItemNumber)itemDefinition?.ItemNumber,
                ValueType = (ItemValueType)itemDefinition?.ValueType,
                Title = itemDefinition?.ItemName,
                OptionItems = itemDefinition?.Choices ?? new List<ChoiceDefinition>()
            });
        }
        
        /// <summary>
        /// Runs for CowSearch entries, and the definition is not passed on.
        /// </summary>
        private async void SelectSireCommandExecuteAsync(AddAnimalItemViewModel addAnimalItem = null)
        {
            // With no add-animal item, the sire search opens without a parameter.
            if(addAnimalItem != null)
                await _morpheusNavigationService.Navigation.Navigate<SireSearchViewModel, object>(addAnimalItem);
            else
                await _morpheusNavigationService.Navigation.Navigate<SireSearchViewModel>();
        }
        
        /// <summary>
        /// Pens are fetched on each call, so the list reflects the pens present when the editor
        /// opens.
        /// </summary>
        private async void SelectPenCommandExecuteAsync(ItemEntryDefinition itemDefinition, AddAnimalItemViewModel addAnimalItem = null)
        {
           // Pen choices use the pen number both as value and, in text form, as label, listed in
           // the order GetPens returns them.
           var pens = _batchEntryService.GetPens().Select(p => new ChoiceDefinition
              { Value = p.PenNumber, Label = p.PenNumber.ToString() }).ToList();
            // Title uses the item's label, not its name.
            await _morpheusNavigationService.Navigation.Navigate<EventOptionsViewModel, EventChoiceSelection>(new EventChoiceSelection
            {
                AddAnimalItem = addAnimalItem,
                Type = (ItemEntryType)itemDefinition?.EntryType,
                ItemNumber = (StandardItemNumber)itemDefinition?.ItemNumber,
                ValueType = (ItemValueType)itemDefinition?.ValueType,
                Title = itemDefinition?.Label,
                OptionItems = pens ?? new List<ChoiceDefinition>()
            });
        }

        /// <summary>
        /// Each construction replaces the static herd service for every caller, while the other
        /// services belong to this instance.
        /// </summary>
        public CohsHelper(IMorpheusNavigationService morpheusNavigationService,
            IBatchEntryService batchEntryService, IDairyService dairyService, IHerdService herdService)
        {
            // The navigation and batch-entry services serve only this instance's editor methods
            // and are not seen by the static loaders.
            _batchEntryService = batchEntryService;
            _dairyService = dairyService;
            _morpheusNavigationService = morpheusNavigationService;
            // Assigns the static herd service used by every static method here, so
            // PrepopulateRequiredItemsInformation and CreateSourceFarmChoices fail with a null
            // reference until at least one CohsHelper has been constructed; each new instance
            // replaces it for all callers.
            _herdService = herdService;
        }
    }
}
