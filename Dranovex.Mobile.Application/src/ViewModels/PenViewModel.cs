/*
 * Base for one pen in a list. It holds the pen number, its worklist id and title, and correction
 * settings. The done and closed counters notify ProgressLabel, which derived classes compute along
 * with TotalItems, Refresh and the failure flags.
 */
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels
{
    public abstract class PenViewModel : BaseViewModel
    {
        private readonly IHerdService _herdService;
        private int _doneItems;
        private int _closedItems;

        public abstract void Refresh();

        /// <summary>
        /// The herd service is kept both as APIClientService and in the private field.
        /// </summary>
        public PenViewModel(IMorpheusNavigationService navigationService, IHerdService herdService)
        {
            NavigationService = navigationService;
            APIClientService = _herdService = herdService;
            _herdService = herdService;
        }

        public int PenNumber { get; set; }

        /// <summary>
        /// The pen's place among the open list's pens, from 0; -1 when it is not there.
        /// </summary>
        public int Position => NavigationService?.CurrentList?.Pens.IndexOf(this) ?? -1;

        public virtual string PenNumberTitle => string.Format(LocalizedResources.Pen_Label_cell, PenNumber);

        /// <summary>
        /// Get-only with no initializer, so it reads 0 unless a derived class overrides it.
        /// </summary>
        public virtual int TotalItems { get; }

        public int DoneItems
        {
            get => _doneItems;
            set
            {
                _doneItems = value;
                RaisePropertyChanged(nameof(DoneItems));
                // ProgressLabel is raised because derived labels are built from this count.
                RaisePropertyChanged(nameof(ProgressLabel));
            }
        }

        public virtual bool ShowSystemFail { get; set; }

        public virtual string SystemFailMessage { get; set; }

        public virtual string ProgressLabel { get; }

        public ulong WorklistId { get; set; }

        public int CloseItems
        {
            get => _closedItems;
            // Only derived classes can change the closed count. Each change also raises
            // ProgressLabel.
            protected set
            {
                _closedItems = value;
                RaisePropertyChanged(nameof(CloseItems));
                RaisePropertyChanged(nameof(ProgressLabel));
            }
        }

        public PenCorrectionOption PenCorrection { get; set; }

        public int DestinationPenNumber { get; set; }

        public string WorklistTitle { get; set; }

        public bool IsModified { get; set; }
    }
}
