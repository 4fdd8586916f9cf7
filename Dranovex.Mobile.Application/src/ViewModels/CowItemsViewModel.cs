/*
 * Loads the current cow's item cards and shows each card marked Mobile as a section of formatted
 * items. Item definitions are loaded on first appearance and give each item the type code that
 * controls its float formatting. GetItemsAsync fetches the cards, builds sections sorted by card
 * name, expands the first one and replaces Items under a lock. It runs when the view appears and
 * when the cow changes; on Android, a cow change is ignored unless the Items tab is showing.
 */
namespace Dranovex.Mobile.Application.ViewModels
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;

    using MvvmCross.Plugin.Messenger;
    using MvvmCross.ViewModels;
    using Xamarin.Essentials;
    using Dranovex.Mobile.Application.Extensions;
    using Dranovex.Mobile.Application.Helpers;
	using Dranovex.Mobile.Application.Navigation;
	using Dranovex.Mobile.Data.Entities;
	using Dranovex.Mobile.Domain;
	using Dranovex.Mobile.Domain.Services.Interfaces;

	#endregion

    public class CowItemsViewModel : HerdViewModelBase, PageViewModel.IExtendedMvxPagedViewModel
	{
		/// <summary>
		/// Used when definitions are loaded but none matches the item number.
		/// </summary>
		private const int ItemTypeDefault = 0;

		private readonly IHerdService _herdService;
		private ulong _currentCowId;
        private IList<CowItemDefinition> _itemDefinitions;

        public CowItemsViewModel(IMorpheusNavigationService navigationService, IHerdService herdService, IMvxMessenger messenger)
			: base(navigationService, messenger)
		{
			NavigationService = navigationService;
			APIClientService = _herdService = herdService;
			Items = new MorpheusObservableCollection<CowItemsSectionViewModel>();
		}

		public MvxObservableCollection<CowItemsSectionViewModel> Items { get; }

		public string Title => LocalizedResources.Navigation_Herd_Items;

        public string PagedViewId => "CowItemsViewModel";

        public override async void ViewAppearing()
		{
			base.ViewAppearing();
            // Loaded once per instance; until then GetCowItem passes -1 as the type.
            if (_itemDefinitions == null)
			    _itemDefinitions = _herdService.GetCowItemsDefinitionAsync();
            await GetItemsAsync();
		}

        protected override async void OnCowChanged()
        {
            if (DeviceInfo.Platform == DevicePlatform.Android && NavigationService.CurrentCowCardTab != CowCardSegment.Items)
                return;
            base.OnCowChanged();
            await GetItemsAsync();
        }

        public async Task GetItemsAsync()
		{
			NavigationService.FirebaseTracker.AddLog(
				"CowItemsViewModel - Refreshing Cow Items",
				PriorityLevel.Trace,
				Tags.Trace);

			var cowCards =
				await RunSafe(() => _herdService.FetchCowCardAsync(NavigationService.CurrentDairy.Model.Id, NavigationService.CurrentCow.Cow.Id));

			// A null result keeps the existing Items unchanged.
			NoInformationAvailable = cowCards == null;

			if (NoInformationAvailable)
			{
				_currentCowId = NavigationService.CurrentCow.Cow.Id;

				return;
			}

		    // Either confirmed-pregnant code counts, and the flag is passed to every item for DUE.
		    bool isPregnant =
                NavigationService.CurrentCow.Cow.ReproductionCode == ReproductionCode.ConfirmedPregnant ||
                NavigationService.CurrentCow.Cow.ReproductionCode == ReproductionCode.ConfirmedPregnantLatePregnant;

            // Intersect keeps the card's item order and drops duplicates, e.g. card items
            // [3,1,3,7] with values for {1,3} give items 3 then 1.
            var cowCardsViewModels =
				cowCards.SuccessValue
					.Where(c => c.Key.Mobile)
					.OrderBy(c => c.Key.Name)
					.Select(cowCard => new
					{
						cowCard,
						sectionItems = cowCard
							.Key.Items.Intersect(cowCard.Value.Select(i => i.ItemNumber)).Select(i => GetCowItem(i, isPregnant, cowCard)).ToList()
					}).Select(a => new CowItemsSectionViewModel(a.cowCard.Key.Name, a.sectionItems, a.cowCard.Key.BackgroundColor, a.cowCard.Key.ForegroundColor)).ToList();

			if (cowCardsViewModels.Any())
			{
				// Only the first section is expanded; the others keep their default collapse
				// state.
				cowCardsViewModels.First().IsCollapsed = false;
			}

			if (DeviceInfo.Platform == DevicePlatform.iOS)
				await Task.Delay(500); // simpler than binding headers to IsCollapsed

			// Locking on this instance serializes the replacement with any other code that locks
			// the same object.
			lock (this)
			{
                Items.ReplaceWith(cowCardsViewModels);
			}
			PublishDataUpdate(cowCards.IsOnlineResult);
            _currentCowId = NavigationService.CurrentCow.Cow.Id;
		}

		private CowItemViewModel GetCowItem(int i, bool isPregnant, KeyValuePair<CowItemCard, System.Collections.Generic.IList<CowItem>> cowCard)
		{
			// The type is -1 without definitions, 0 with no matching definition, otherwise the
			// definition's ItemType.
			var itemType = _itemDefinitions == null
				? -1
				: _itemDefinitions.FirstOrDefault(x => x.ItemNumber == i)?.ItemType ?? ItemTypeDefault;
			// Because i came from intersecting with these values' item numbers, First finds a
			// match.
			return new CowItemViewModel(NavigationService, cowCard.Value?.First(item => item.ItemNumber == i), itemType, CowItemViewModel.ItemDisplayModes.CowCard, isPregnant);
		}
	}
}
