/*
 * Base for herd screens tied to one cow. It keeps two empty-state flags that are mutually
 * exclusive: setting either flag to true clears the other. While the view is visible it listens to
 * the navigation service's CowChanged event. It calls the OnCowChanged hook only when the current
 * cow's id differs from the last id it recorded.
 */
using System;
using MvvmCross.Plugin.Messenger;
using NodaTime;
using Dranovex.Mobile.Application.Messages;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels
{
    public abstract class HerdViewModelBase : BaseViewModel
    {
        private readonly IMorpheusNavigationService _navigationService;
        private ulong _currentCowId = 0;

        private bool _noInformationAvailable;
        private bool _showEmptyState;

        public HerdViewModelBase(
            IMorpheusNavigationService navigationService,
            IMvxMessenger messenger)
            : base()
        {
            _navigationService = navigationService;
            Messenger = messenger;
        }

        public bool NoInformationAvailable
        {
            get => _noInformationAvailable;
            // Setting this to true clears ShowEmptyState. That setter returns early when the value
            // is unchanged, so the two setters do not loop into each other.
            set
            {
                if (_noInformationAvailable == value)
                    return;

                _noInformationAvailable = value;

                if (_noInformationAvailable)
                    ShowEmptyState = false;

                RaisePropertyChanged(() => NoInformationAvailable);
            }
        }

        public DateTimeZone DateFormat => _navigationService.CurrentDairy.TimeZone;


        public void SetCurrentCowCardTab(CowCardSegment tab)
        {
            _navigationService.CurrentCowCardTab = tab;
        }

        public bool ShowEmptyState
        {
            get => _showEmptyState;
            set
            {
                if (_showEmptyState == value)
                    return;

                _showEmptyState = value;

                if (_showEmptyState)
                    NoInformationAvailable = false;

                RaisePropertyChanged(() => ShowEmptyState);
            }
        }

        protected IMvxMessenger Messenger { get; }

        /// <summary>
        /// Subscribing on appearing and unsubscribing in ViewDisappeared limits cow-change handling
        /// to the time the view is visible. Removing before adding avoids a double subscription.
        /// </summary>
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            _navigationService.CowChanged -= NavigationServiceOnCowChanged;
            _navigationService.CowChanged += NavigationServiceOnCowChanged;
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            _navigationService.CowChanged -= NavigationServiceOnCowChanged;
        }

        protected virtual void OnCowChanged()
        { }

        protected void PublishDataUpdate(bool isOnline)
        {
            Messenger.Publish(new DataUpdateMessage(this, isOnline));
        }
        
        /// <summary>
        /// The event's cowId argument is ignored; the id is read from CurrentCow. Because the field
        /// starts at 0, the first event calls OnCowChanged unless the cow's id is 0.
        /// </summary>
        private void NavigationServiceOnCowChanged(object sender, ulong cowId)
        {
            if (_currentCowId != _navigationService.CurrentCow.Cow.Id)
            {
                OnCowChanged();
            }
            _currentCowId = _navigationService.CurrentCow.Cow.Id;
        }
    }
}
