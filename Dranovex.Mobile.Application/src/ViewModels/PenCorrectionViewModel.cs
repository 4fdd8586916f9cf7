/*
 * Lets the user choose what to do about a cow's pen number. Prepare reads the navigation
 * parameter, fixes the current and target pen numbers, finds the PenViewModel for the target pen
 * in the current list, and builds three choices: stay, move, and do nothing. Selecting a choice
 * runs its action, which marks that pen as modified, records the chosen PenCorrectionOption, and
 * closes this view model on a background task. A separate command opens the configured help page
 * when the connection check passes.
 */
using MvvmCross.Commands;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Application.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dranovex.Mobile.Application.Helpers;
using Xamarin.Essentials;
using Dranovex.Mobile.Application.ViewModels.Tasks;

namespace Dranovex.Mobile.Application.ViewModels
{
    /// <summary>
    /// One selectable choice. Its title is computed once in the constructor, so changing Option
    /// afterwards does not change Title.
    /// </summary>
    public class PenCorrectionItem
    {
        private readonly int _currentPen;
        private readonly int _newPen;

        /// <summary>
        /// pens must not be null. Item1 is the current pen and Item2 is the new pen.
        /// </summary>
        public PenCorrectionItem(PenCorrectionOption option, Action action, Tuple<int, int> pens)
        {
            Option = option;
            Action = action;
            _currentPen = pens.Item1;
            _newPen = pens.Item2;
            Title = GetTitle();
        }

        public PenCorrectionOption Option { get; set; }

        public Action Action { get; }

        public string Title { get; }

        /// <summary>
        /// Move and MoveAll show the new pen, MoveNone shows fixed text, and any other option
        /// (Stay) shows the current pen. With pens (3, 7), Move formats 7 and Stay formats 3.
        /// </summary>
        private string GetTitle()
        {
            switch (Option)
            {
                case PenCorrectionOption.Move:
                    return string.Format(LocalizedResources.Pen_Correction_Move, _newPen.ToString());
                case PenCorrectionOption.MoveAll:
                    return string.Format(LocalizedResources.Pen_Correction_MoveAll, _newPen.ToString());
                case PenCorrectionOption.MoveNone:
                    return LocalizedResources.Pen_Correction_DoNothing;
            }
            return string.Format(LocalizedResources.Pen_Correction_Keep, _currentPen.ToString());
        }
    }

    public class PenCorrectionViewModel : BaseViewModel<PenCorrectionCow>
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly INetworkHelper _networkHelper;

        private int _currentPenNumber;

        public PenCorrectionViewModel(IMorpheusNavigationService navigationService, INetworkHelper networkHelper)
        {
            _navigationService = navigationService;
            _networkHelper = networkHelper;

            SelectItemCommand = new MvxCommand<PenCorrectionItem>(SelectItem);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
        }

        /// <summary>
        /// CurrentPen is looked up by PenNumber, the target pen, not by CurrentPenNumber.
        /// FirstOrDefault leaves it null when no pen in the current list matches.
        /// </summary>
        public override void Prepare(PenCorrectionCow parameter)
        {
            Cow = parameter.Cow;
            DisplayIdentityNumber = parameter.DisplayIdentityNumber;
            PenNumber = parameter.PenNumber;
            // In swingover-list mode the current pen comes from the cow's assigned pen; in other
            // modes it comes from the parameter.
            CurrentPenNumber = parameter.Mode == PenCorrectionMode.InSwingoverList
                    ? Cow.Pen.PenNumber
                    : parameter.CurrentPenNumber; // different where it comes from
            CurrentPen = _navigationService.CurrentList.Pens.FirstOrDefault(p => p.PenNumber == PenNumber);

            var penNumbers = new Tuple<int, int>(CurrentPenNumber, PenNumber);
            Items = new List<PenCorrectionItem>
            {
                new PenCorrectionItem(PenCorrectionOption.Stay, Close, penNumbers),
                new PenCorrectionItem(PenCorrectionOption.Move, Move, penNumbers),
                new PenCorrectionItem(PenCorrectionOption.MoveNone, MoveNone, penNumbers)
            };
        }

        public IList<PenCorrectionItem> Items { get; private set; }

        public IMvxCommand<PenCorrectionItem> SelectItemCommand { get; }
        public ICommand GoToHelpDocumentationCommand { get; }

        public void SelectItem(PenCorrectionItem selectedItem)
        {
            selectedItem.Action.Invoke();
        }

        public Cow Cow { get; private set; }

        public string DisplayIdentityNumber { get; private set; }

        public string Title => string.Format(LocalizedResources.Pen_Correction_Wrong, DisplayIdentityNumber);
        public string SubTitle => LocalizedResources.Pen_Correction_What;

        public int PenNumber { get; private set; }

        public int CurrentPenNumber 
        {
            get => _currentPenNumber;
            private set
            {
                _currentPenNumber = value;
                RaisePropertyChanged(() => CurrentPenNumber);
            }
        }

        public PenViewModel CurrentPen { get; private set; }

        public string CowStatus => Cow.Status.ToDescriptiveString().ToUpperInvariant();

        /// <summary>
        /// The four actions differ only in the option they record. Closing runs on a background
        /// task, so the tap handler returns at once.
        /// </summary>
        private void Move()
        {
            CurrentPen.IsModified = true;
            CurrentPen.PenCorrection = PenCorrectionOption.Move;
            Task.Run(() => _navigationService.Navigation.Close(this));
        }

        private void MoveAll()
        {
            CurrentPen.IsModified = true;
            CurrentPen.PenCorrection = PenCorrectionOption.MoveAll;
            Task.Run(() => _navigationService.Navigation.Close(this));
        }

        private void MoveNone()
        {
            CurrentPen.IsModified = true;
            CurrentPen.PenCorrection = PenCorrectionOption.MoveNone;
            Task.Run(() => _navigationService.Navigation.Close(this));
        }

        private void Close()
        {
            CurrentPen.IsModified = true;
            CurrentPen.PenCorrection = PenCorrectionOption.Stay;
            Task.Run(() => _navigationService.Navigation.Close(this));
        }
        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            // No connection means nothing opens.
            if (!_networkHelper.CheckConnection())
                return;

            await Browser.OpenAsync(new Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation));
        }
    }
}
