/*
 * Wraps one animal on a worklist for display, combining the base cow index data with the worklist
 * entry's item values, its change status and the events added for it. The constructor builds the
 * row's item view models from the requested item numbers. On veterinary, hospital and event lists
 * it also takes the event and item definitions and makes sure both event lists exist. Setting a
 * list-kind flag trims ItemsDisplayed and re-raises button visibility. Setting Status re-raises
 * the same properties and rebuilds StringEvents from EventChanges. Most visibility properties are
 * computed on each read from write access, Status and the list-kind flags.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using StandardItemNumber = Dranovex.Models.Herd.StandardItemNumber;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    public class WorklistAnimalViewModel : CowIndexViewModel, ISimpleRowViewModel<WorklistAnimalViewModel>
    {
        private readonly WorklistCow _worklistCow;
        private bool _showAddAnimalsLabels;

        /// <summary>
        /// Lower-cased item names that are kept out of Items even when their item number is
        /// requested.
        /// </summary>
        private IList<string> _filterItemDetails = new List<string>
        {
            "id"
        };

        private readonly IMorpheusNavigationService NavigationService;
        /// <summary>
        /// Item numbers removed from displayedItems before Items is built, so item number 1 never
        /// gets a row.
        /// </summary>
        private int[] _filterByIds = new int[] { 1 };
        private IDictionary<string, string> _stringEvents;
        private ChangeStatus? _status;
        private IdentificationType _identificationType;

        public WorklistCow WorklistCow => _worklistCow;
        private DateTimeOffset _scannedDate;
        private bool _isSelected;
        private bool _isVetListAnimal;
        private bool _isHospitalListAnimal;
        private bool _isEventListAnimal;
        /// <summary>
        /// Cow item definitions, set only on veterinary, hospital and event lists; used to find the
        /// vet code, milk date and breeding date items.
        /// </summary>
        private List<CowItemDefinition> _itemDefinitions;

        public bool IsVetListOrHospitalListAnimal => IsHospitalListAnimal || IsVetListAnimal || IsEventListAnimal;

        public bool HasAddedEvents => (IsHospitalListAnimal || IsVetListAnimal || IsEventListAnimal) && EventChanges.Any();
        public bool ShowNoEventsAddedLabel => (IsHospitalListAnimal || IsVetListAnimal || IsEventListAnimal) && !EventChanges.Any();

        public WorklistAnimalViewModel(
            IMorpheusNavigationService navigationService,
            CowIndexViewModel cow,
            WorklistCow worklistCow,
            ulong worklistId,
            int dotIdFactor,
            int[] displayedItems,
            List<WorklistItem> referencedItems,
            IList<EventEntryDefinition> eventsDefinitions = null,
            List<CowItemDefinition> cowItemsDefinitions = null
            ) : base(cow.Index, dotIdFactor, cow.ShowBname)
        {
            _worklistCow = worklistCow;
            WorklistId = worklistId;
            NavigationService = navigationService;
            // Definitions are kept only for these three list kinds, so on any other list
            // _itemDefinitions stays null and the definition lookups in the flag setters find
            // nothing.
            if (NavigationService?.CurrentList?.ListType == WorklistType.Veterinary ||
                NavigationService?.CurrentList?.ListType == WorklistType.Hospital ||
                NavigationService?.CurrentList?.ListType == WorklistType.Event)
            {
                EventsDefinitions = eventsDefinitions;
                _itemDefinitions = cowItemsDefinitions;
                SetupAddedEvents();
            }
            // Example: displayedItems [1, 5, 7] becomes [5, 7] here.
            displayedItems = displayedItems.Where(x => !_filterByIds.Contains(x)).ToArray();
            // Each requested number maps to the first cow item with that number whose lower-cased
            // name is not "id", typed from the matching referenced item. Numbers with no such item
            // give null and are dropped, so Items follows displayedItems' order. Example:
            // requested [5, 7] against cow items 5 and 9 gives one row, for item 5.
            Items = displayedItems.Select(x => worklistCow.Items
                .Where(i => i.ItemNumber == x && !_filterItemDetails.Contains(i.Name.ToLower()))
                .Select(i => new CowItemViewModel(
                        NavigationService,
                        i,
                        referencedItems.FirstOrDefault(a => a.ItemNumber == i.ItemNumber).ItemType,
                        CowItemViewModel.ItemDisplayModes.Worklist
                    )).FirstOrDefault())
                .Where(n => n != null).ToList();
            // ItemsDisplayed starts as the same list as Items until a list-kind flag narrows it.
            ItemsDisplayed = Items;
        }

        private void SetupAddedEvents()
        {
            // Guarantees non-null lists so later code can add to them and call Any() on
            // EventChanges.
            if (_worklistCow.Events == null) _worklistCow.Events = new List<EventChangeData>();

            if (EventChanges == null) EventChanges = new List<EventItemChangeViewModel>();
        }
        public ulong WorklistId { get; set; }

        public bool IsVetListAnimal
        {
            get => _isVetListAnimal;
            set
            {
                _isVetListAnimal = value;
                RaisePropertyChanged(nameof(IsVetListAnimal));
                if (_isVetListAnimal)
                {
                    // The vet code item is found through its standard item number, then shown
                    // separately as TitleVetCode and ValueVetcode. When it is absent, both fall
                    // back to empty strings.
                    var vetCodeDefinition = _itemDefinitions?.FirstOrDefault(x => x.StandardItemNumber == (int)StandardItemNumber.VETC);
                    var cow = Items?.FirstOrDefault(i => i.ItemNumber == vetCodeDefinition?.ItemNumber);
                    TitleVetCode = cow?.Title ?? string.Empty;
                    ValueVetcode = cow?.Value ?? string.Empty;
                    // The vet code item is removed from the grid so it is not shown twice.
                    ItemsDisplayed = Items.Where(v => v.ItemNumber != vetCodeDefinition?.ItemNumber).ToList();
                }
                RaisePropertyChanged(nameof(ShowUndoButton));
                RaisePropertyChanged(nameof(ShowQueueButton));
                RaisePropertyChanged(nameof(ShowTodoButton));
                RaisePropertyChanged(nameof(ShowEventGrid));
                RaisePropertyChanged(nameof(ShowEventList));
            }
        }

        public bool IsHospitalListAnimal
        {
            get => _isHospitalListAnimal;
            set
            {
                _isHospitalListAnimal = value;
                if (_isHospitalListAnimal)
                {
                    // On hospital lists the milk date and breeding date items are hidden from the
                    // grid. Either definition may be missing, in which case only the other is
                    // filtered.
                    var mkdatDefinition = _itemDefinitions?.FirstOrDefault(x => x.StandardItemNumber == (int)StandardItemNumber.MKDAT);
                    var bfdatItem = _itemDefinitions?.FirstOrDefault(x => x.StandardItemNumber == (int)StandardItemNumber.BFDAT);
                    ItemsDisplayed = Items
                        .Where(v => v.ItemNumber != mkdatDefinition?.ItemNumber && v.ItemNumber != bfdatItem?.ItemNumber)
                        .ToList();
                }

                RaisePropertyChanged(nameof(IsHospitalListAnimal));
                RaisePropertyChanged(nameof(ShowUndoButton));
                RaisePropertyChanged(nameof(ShowQueueButton));
                RaisePropertyChanged(nameof(ShowTodoButton));
                RaisePropertyChanged(nameof(ShowEventGrid));
                RaisePropertyChanged(nameof(ShowEventList));
            }
        }

        public bool IsEventListAnimal
        {
            get => _isEventListAnimal;
            set
            {
                _isEventListAnimal = value;
                RaisePropertyChanged(nameof(IsEventListAnimal));
                RaisePropertyChanged(nameof(ShowUndoButton));
                RaisePropertyChanged(nameof(ShowQueueButton));
                RaisePropertyChanged(nameof(ShowTodoButton));
                RaisePropertyChanged(nameof(ShowEventGrid));
                RaisePropertyChanged(nameof(ShowEventList));
				// Only this flag also re-raises ShowAddAnimalsLabels.
				RaisePropertyChanged(nameof(ShowAddAnimalsLabels));
            }
        }

        public bool AddAnimalToList
        {
            get => WorklistCow.IsAddAnimalToList;
            set { WorklistCow.IsAddAnimalToList = value; }
        }
        

        public IList<EventItemChangeViewModel> EventChanges { get; set; }
        /// <summary>
        /// The code of the last event added for the animal on this list, or null.
        /// </summary>
        public int? EventCode => EventChanges?.LastOrDefault()?.EventCode;
        /// <summary>
        /// The identification shown for the animal: the tag read when it was scanned.
        /// </summary>
        public string DisplayIdentification { get => DisplayIdenfityNumber; set => DisplayIdenfityNumber = value; }
        /// <summary>
        /// The cow number of the animal selected by a scan.
        /// </summary>
        public int CowSelectedNumber { get; set; }
        public WorklistType ListType => WorklistCow.ListType;
        /// <summary>
        /// The animal's values of the national identifiers, searched by on read-only lists.
        /// </summary>
        public string EIDSearch => NationalValue(Dranovex.Mobile.Data.Enums.NationalItemType.StandardRegistrationEID);
        public string RDSearch => NationalValue(Dranovex.Mobile.Data.Enums.NationalItemType.ReverseRegistrationDeviceID);
        public string OTSearch => NationalValue(Dranovex.Mobile.Data.Enums.NationalItemType.OfficialVisualTagID);
        public string CRNSearch => NationalValue(Dranovex.Mobile.Data.Enums.NationalItemType.CowReplacementNumber);
        public string PTSearch => NationalValue(Dranovex.Mobile.Data.Enums.NationalItemType.ProducerTagNumber);
        public string SNSearch => NationalValue(Dranovex.Mobile.Data.Enums.NationalItemType.SecondaryNumber);

        private string NationalValue(Dranovex.Mobile.Data.Enums.NationalItemType type)
        {
            // Looks up the definition whose standard item number equals the enum's integer value,
            // resolving the herd service from the container on every call.
            var definition = MvvmCross.Mvx.IoCProvider.Resolve<Dranovex.Mobile.Domain.Services.Interfaces.IHerdService>().GetCowItemsDefinitionAsync()?.FirstOrDefault(d => d.StandardItemNumber == (int)type);
            // Returns an empty string when the definition, the cow's item list or the matching
            // item is missing.
            return definition == null ? string.Empty : WorklistCow.Items?.FirstOrDefault(i => i.ItemNumber == definition.ItemNumber)?.Value ?? string.Empty;
        }
        public bool HasWriteAccess => NavigationService.CurrentDairyWriteAccess;

        public bool ShowAddAnimalsLabels
        {
            get => _showAddAnimalsLabels;
            set
            {
                _showAddAnimalsLabels = value;
                // Raises every property, because these labels change several bound values at once.
                RaiseAllPropertiesChanged();
            }
        }
        /// <summary>
        /// The status label reads as needed only when this animal's worklist is the list currently
        /// open.
        /// </summary>
        public string AddAnimalSearchLabel => WorklistId == NavigationService.CurrentList.Id ? LocalizedResources.Worklists_AnimalStatus_Needed : LocalizedResources.Misc_Not_Needed;

        public bool IsNeededInCurrentWorklists => WorklistId == NavigationService.CurrentList.Id;

        public IDictionary<string, string> StringEvents
        {
            get => _stringEvents;
            set
            {
                // The assigned value is ignored: the dictionary is always rebuilt from
                // EventChanges and EventsDefinitions, which is why Status assigns StringEvents to
                // itself.
                _stringEvents = new Dictionary<string, string>();
                try
                { 
                    if (EventChanges != null)
                    { 

                        foreach (var eventItem in EventChanges)
                        {
                            // Maps each added event to its definition by event code to get its
                            // display name and colour.
                            var definition = EventsDefinitions.FirstOrDefault(x => x.EventCode == eventItem.EventCode);

                            // Keeps one entry per event name; when two events share a name, the
                            // first one's colour wins.
                            if (!_stringEvents.Any(x => x.Key == definition.EventName))
                                _stringEvents.Add(definition.EventName, definition.ForegroundColor);
                        }

                        // Notifications are raised only when EventChanges exists. With a null list
                        // the dictionary stays empty without notifying.
                        RaisePropertyChanged(nameof(StringEvents));
                        RaisePropertyChanged(nameof(HasAddedEvents));
                        RaisePropertyChanged(nameof(ShowNoEventsAddedLabel));
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while building the map is logged with the navigation context,
                    // and the map is reset to empty so bindings still get a value.
                    NavigationService?.FirebaseTracker.LogException(ex, NavigationService?.GetExceptionInfo());
                    _stringEvents = new Dictionary<string, string>();
                }
            }
        }
        public string AnimalDateFormatter => UserViewModel.UseMilitaryTime ? AppResources.DateTimeFormat24H : AppResources.DateTimeFormat12H;

        public ChangeStatus? Status
        {
            get => _status;
            set
            {
                _status = value;
                RaisePropertyChanged(nameof(Status));
                RaisePropertyChanged(nameof(IsQueueEnable));
                RaisePropertyChanged(nameof(IsNeeded));
                RaisePropertyChanged(nameof(IsSystemFail));
                RaisePropertyChanged(nameof(IsQueueAnimal));
                RaisePropertyChanged(nameof(ShowQueueButton));
                RaisePropertyChanged(nameof(ShowTodoButton));
                RaisePropertyChanged(nameof(ShowUndoButton));
                RaisePropertyChanged(nameof(ShowEventGrid));
                RaisePropertyChanged(nameof(ShowEventList));
                RaisePropertyChanged(nameof(ShowEventButton));
                // Rebuilds the event name and colour map after every status change.
                StringEvents = StringEvents;
            }
        }

        /// <summary>
        /// An animal still needs work when the user can write and it has no status yet or is only
        /// queued.
        /// </summary>
        public bool IsNeeded => HasWriteAccess && (Status == null || Status == ChangeStatus.Queued);
        public bool IsSystemFail => Status != null && Status.HasValue && Status == ChangeStatus.SystemFail;

        public IdentificationType IdentificationType
        {
            get => _identificationType;
            set
            {
                _identificationType = value;
                RaisePropertyChanged(nameof(IdentificationType));
            }
        }

        public DateTimeOffset MarkedDate { get => _scannedDate; set { _scannedDate = value; RaisePropertyChanged(nameof(MarkedDate)); } }
        public IList<CowItemViewModel> Items { get; }
        public IList<CowItemViewModel> ItemsDisplayed { get; set; }
        public IList<EventEntryDefinition> EventsDefinitions { get; set; }
        public bool IsSelected { get => _isSelected; set { _isSelected = value; RaiseAllPropertiesChanged(); } }
        /// <summary>
        /// FirstItem, SecondItem and ThirdItem fill from the third slot backward. With items [a, b,
        /// c], First is a, Second is b and Third is c. With [a, b], First is null, Second is a and
        /// Third is b. With [a], only Third is set.
        /// </summary>
        public CowItemViewModel FirstItem => Items.Take(3).Reverse().Skip(2).FirstOrDefault();
        public CowItemViewModel SecondItem => Items.Take(3).Reverse().Skip(1).FirstOrDefault();
        public CowItemViewModel ThirdItem => Items.Take(3).Reverse().FirstOrDefault();
        public string TitleVetCode { get; set; }

        public string ValueVetcode { get; set; }
        /// <summary>
        /// These match the slot filling above: the first slot needs three items, the second needs
        /// two and the third needs one.
        /// </summary>
        public bool HasFirstItem => Items.Count > 2;
        public bool HasSecondItem => Items.Count > 1;
        public bool HasThirdItem => Items.Any();
        public bool IsQueueAnimal => Status == ChangeStatus.Queued;
        public bool IsQueueEnable => Status == null;

        public bool ShowEventButton =>
            HasWriteAccess && Status != ChangeStatus.Duplicated && Status != ChangeStatus.Processed &&
            (IsEventListAnimal);

        /// <summary>
        /// The queue button appears only on veterinary lists for animals with no status; the to-do
        /// button takes over once the animal is queued.
        /// </summary>
        public bool ShowQueueButton => HasWriteAccess && IsQueueEnable && IsVetListAnimal;
        public bool ShowTodoButton => HasWriteAccess && IsQueueAnimal && IsVetListAnimal;
        /// <summary>
        /// Example: with write access and Status SystemFail, IsNeeded is false, so undo is shown.
        /// With Status Processed or Duplicated it is hidden.
        /// </summary>
        public bool ShowUndoButton => HasWriteAccess && !IsNeeded && Status != ChangeStatus.Duplicated && Status != ChangeStatus.Processed;
        /// <summary>
        /// The grid is shown on hospital or veterinary lists unless the change was already
        /// processed or rejected as a duplicate.
        /// </summary>
        public bool ShowEventGrid => HasWriteAccess && ((IsHospitalListAnimal || IsVetListAnimal) && (Status == null || (Status != ChangeStatus.Duplicated && Status != ChangeStatus.Processed)));
        public bool IsEventListAndNotProcessed => IsEventListAnimal && Status != ChangeStatus.Processed &&
                                                  Status != ChangeStatus.Duplicated;
        /// <summary>
        /// The list also requires at least one added event, so a row with no events shows
        /// ShowNoEventsAddedLabel instead.
        /// </summary>
        public bool ShowEventList => HasWriteAccess && (ShowEventGrid || IsEventListAndNotProcessed) && HasAddedEvents;

        /// <summary>
        /// Every index yields the row itself, since the whole animal is bound as one value.
        /// </summary>
        WorklistAnimalViewModel ISimpleRowViewModel<WorklistAnimalViewModel>.GetDisplayValueForIndex(int index) => this;

    }
}
