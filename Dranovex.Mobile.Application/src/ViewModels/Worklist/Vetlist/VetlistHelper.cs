/*
 * Builds the EventItemChangeViewModel objects that event entry pages edit, and turns a cow's
 * pending event changes into JSON. The static NewEventChange creates a fresh change for one cow
 * from an event definition and fetches the cow and the cow-card colors on each call. An instance
 * loads event definitions in its constructor and starts fetching cow-card colors without waiting.
 * LoadEventChange then rebuilds an item from stored change data against those definitions and
 * blocks on that fetch when it needs colors. GetEventChanges reads changes through the worklist
 * service, only for certain list types.
 */
using MvvmCross;
namespace Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Dranovex.Mobile.Application.Helpers;
    using Dranovex.Mobile.Application.Themes.Interface;
    using Dranovex.Mobile.Application.ViewModels.BatchEntries;
    using Dranovex.Mobile.Data.Entities;
    using Dranovex.Mobile.Domain;
    using Dranovex.Mobile.Domain.EventRules;
    using Dranovex.Mobile.Domain.Mapper;
    using Dranovex.Mobile.Domain.Services.Interfaces;
    using Dranovex.Models.Herd;
    using Dranovex.Models.Herd.DataEntry;
    using WorklistType = Dranovex.Mobile.Data.Entities.WorklistType;
    using ItemChangeData = Dranovex.Mobile.Data.Entities.ItemChangeData;

    public class VetlistHelper
    {
        /// <summary>
        /// Index given to every change created by NewEventChange, so a new change always starts at
        /// 1.
        /// </summary>
        private const int IdEventChange = 1;
        private static readonly ITheme _theme = Mvx.IoCProvider.Resolve<ITheme>();
        private readonly IDairyService _dairyService;
        private ItemEntryCellBuilder _cellBuilder;
        /// <summary>
        /// Started in the constructor and read through .Result in LoadEventChange. Once the task
        /// completes, every read returns the same list.
        /// </summary>
        private Task<IList<CowEventDefinition>> _eventDefinitionFromCowCard;

        public VetlistHelper(IBatchEntryService batchEntryService, IDairyService dairyService, Navigation.IMorpheusNavigationService navigationService, IHerdService herdService)
        {
            EventsDefinitions = batchEntryService.LoadEventDefinitions();
            _dairyService = dairyService;
            _cellBuilder = new ItemEntryCellBuilder(navigationService, herdService, batchEntryService);
            _eventDefinitionFromCowCard = _dairyService.GetCowEventsDefinitionAsync();
        }

        public IList<EventEntryDefinition> EventsDefinitions { get; set; }

        /// <summary>
        /// Does not use any instance state. It fetches the cow by dairy and cow id and builds the
        /// change from the cow and the definition. The identity number shown is the one the caller
        /// passes in, not one read from the cow.
        /// </summary>
        public static async Task<EventItemChangeViewModel> NewEventChange(EventEntryDefinition definition, ulong dairyId, ulong dairyCowId, string displayIdentityNumber, Navigation.IMorpheusNavigationService navigationService, IHerdService herdService, IBatchEntryService batchEntryService, IDairyService dairyService)
        {
            //Fetch cow
            Cow cow = await herdService.FetchCowAsync(dairyId, dairyCowId);

            // Wraps the fetched cow to get its display cow number; the lactation defaults to 1
            // when the cow or its value is missing.
            CowViewModel selectedFemale = new(cow, herdService);
            EventItemChangeViewModel eventItem = new(navigationService, herdService, batchEntryService)
            {
                Index = IdEventChange,
                DairyCowId = selectedFemale.Cow.Id,
                EventCode = definition.EventCode,
                DisplayCowNumber = selectedFemale.DisplayCowNumber,
                DisplayIdentityNumber = displayIdentityNumber,
                CowCurrentLactation = selectedFemale.Cow?.CurrentLactation ?? 1,
                Items = new List<ItemChangeData>
                {
                    new ItemChangeData
                    {
                        // The single starting item is date-valued and filled with the current UTC
                        // time, so a new event defaults to now.
                        ItemNumber = 18,
                        EntryType = ItemEntryType.Number,
                        ValueType = ItemValueType.Date,
                        Value = System.DateTime.UtcNow
                    }
                },
                Remark = string.Empty,
                TitleEvent = definition.EventName,
                StandardEventCode = definition.StandardEventCode,
                EventName = definition.EventName,
                Protocols = definition.Protocols,
                ItemsDefinitions = definition.Items,
                DryDate = selectedFemale.Cow.DryDate
            };
            // Fetched again on each call rather than taken from the instance's cached task,
            // because this method is static.
            IList<CowEventDefinition> eventDefinitionFromCowCard = await dairyService.GetCowEventsDefinitionAsync();
            // Same fallback as the list page: a missing entry or an empty color string gives theme
            // White background and Black text.
            eventItem.BackgroundColor = !string.IsNullOrEmpty(eventDefinitionFromCowCard.FirstOrDefault(e => e.EventCode == definition.EventCode)?.BackgroundColor) ? eventDefinitionFromCowCard.FirstOrDefault(e => e.EventCode == definition.EventCode).BackgroundColor.FromHexString() : _theme.White;
            eventItem.ForegroundColor = !string.IsNullOrEmpty(eventDefinitionFromCowCard.FirstOrDefault(e => e.EventCode == definition.EventCode)?.ForegroundColor) ? eventDefinitionFromCowCard.FirstOrDefault(e => e.EventCode == definition.EventCode).ForegroundColor.FromHexString() : _theme.Black;
            return eventItem;
        }

        /// <summary>
        /// A definition for item.EventCode must exist in EventsDefinitions. FirstOrDefault returns
        /// null otherwise, and reading its properties throws. item.Items must also really be a
        /// List, or the cast throws.
        /// </summary>
        public EventItemChangeViewModel LoadEventChange(Dranovex.Mobile.Data.Entities.EventChangeData item, Navigation.IMorpheusNavigationService navigationService, IHerdService herdService, IBatchEntryService batchEntryService)
        {
            EventEntryDefinition eventDefinition = EventsDefinitions.FirstOrDefault(x => x.EventCode == item.EventCode);
            EventItemChangeViewModel eventItem = new(navigationService, herdService, batchEntryService)
            {
                Id = item.Id,
                Index = item.EventIndex,
                Items = (List<ItemChangeData>)item.Items,
                Remark = string.Empty,
                EventCode = eventDefinition.EventCode,
                EventDate = item.EventDate,
                EmbryoId = item.EmbryoId,
                StandardEventCode = eventDefinition.StandardEventCode,
                DairyCowId = item.DairyCowId,
                DisplayCowNumber = item.DisplayId,
                DisplayIdentityNumber = item.DisplayId,
                Protocols = eventDefinition.Protocols,
                CurrentProtocol = item.Protocol,
                DryDate = item.DryDate,
                EventName = eventDefinition.EventName,
                TitleEvent = eventDefinition.EventName,
                CowCurrentLactation = item.CowLactation,
                ItemsDefinitions = eventDefinition.Items
            };

            // Transfer events add their embryo id to the navigation service's shared UsedEmbryos
            // collection each time one is loaded.
            if (eventItem.EventCode == (int)StandardEventCode.TRANSFER)
                navigationService.UsedEmbryos.Add(eventItem.EmbryoId);
            // Blocks on the task started in the constructor until the cow-card definitions arrive,
            // then applies the same White/Black fallback.
            eventItem.BackgroundColor = !string.IsNullOrEmpty(_eventDefinitionFromCowCard.Result.FirstOrDefault(e => e.EventCode == eventDefinition.EventCode)?.BackgroundColor) ? _eventDefinitionFromCowCard.Result.FirstOrDefault(e => e.EventCode == eventDefinition.EventCode).BackgroundColor.FromHexString() : _theme.White;
            eventItem.ForegroundColor = !string.IsNullOrEmpty(_eventDefinitionFromCowCard.Result.FirstOrDefault(e => e.EventCode == eventDefinition.EventCode)?.ForegroundColor) ? _eventDefinitionFromCowCard.Result.FirstOrDefault(e => e.EventCode == eventDefinition.EventCode).ForegroundColor.FromHexString() : _theme.Black;
            return eventItem;
        }

        /// <summary>
        /// Returns null unless the current list type is Vaccination, HealthIssue, NotEditable or one
        /// that sets events up (Veterinary, Hospital, Event). It
        /// also returns null when the cow has no pending changes, so callers must handle null and
        /// never get an empty payload.
        /// </summary>
        public string GetEventChanges(ulong dairyCowId, ulong dairyId, ulong userId, Navigation.IMorpheusNavigationService navigationService, IWorklistService worklistService, ulong worklistId)
        {
            // Every check uses null-conditional access, so a null navigation service or current
            // list gives a null ListType. That matches none of the listed types, and the method
            // returns null.
            if (navigationService?.CurrentList?.ListType != WorklistType.Vaccination && navigationService?.CurrentList?.ListType != WorklistType.HealthIssue && navigationService?.CurrentList?.ListType != WorklistType.NotEditable
                && navigationService?.CurrentList?.ListType != WorklistType.Veterinary && navigationService?.CurrentList?.ListType != WorklistType.Hospital && navigationService?.CurrentList?.ListType != WorklistType.Event)
                return null;

            var eventsChangeVetlist = worklistService.GetEventChanges(dairyCowId, dairyId, userId, worklistId);

            if (!eventsChangeVetlist.Any())
                return null;

            // Each change is mapped with ToEventChangeDataVetlist and wrapped in EventsChangeData,
            // which is the object that gets serialized.
            EventsChangeData eventsChangeData = new EventsChangeData
            {
                Events = eventsChangeVetlist.Select(x => x.ToEventChangeDataVetlist()).ToList()
            };

            // Serialized by Newtonsoft.Json with its default settings.
            return Newtonsoft.Json.JsonConvert.SerializeObject(eventsChangeData);
        }
    }
}
