/*
 * Base for one worklist row. It wraps a HerdOpenWorklist for the list's id, date, type and
 * description, and keeps an empty collection of pens. Its count setters raise change notifications
 * for the progress ratios and ProgressLabel that read them. A date-group heading is built from how
 * many calendar days old the list is. Derived classes supply the title, the progress label and the
 * code that fills the pens and the status (SetPens, SetStatus).
 */
using System;
using System.Linq;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.ViewModels.Worklist;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Navigation;

namespace Dranovex.Mobile.Application.ViewModels
{
    public abstract class ListViewModel : BaseViewModel
    {
        /// <summary>
        /// Protected so derived classes can use them in SetPens and SetStatus; this class only
        /// stores them.
        /// </summary>
        protected readonly IHerdService _herdService;
        protected readonly IDairyService _dairyService;

        private int _statusTotalAnimals;
        private int _statusDoneAnimals;
        private int _closedPlusToBeProcessed;
        private bool _isFirstInDateGroup;
        /// <summary>
        /// Starts as Incomplete, so IsDownloading reads true and HasCompleteDetails false until
        /// DetailStatus is assigned.
        /// </summary>
        private DetailStatus _detailStatus = DetailStatus.Incomplete;
        private WorklistStatusViewModel _status;
        private HerdWorklist _worklist;

        public abstract string ProgressLabel { get; }
        public abstract void SetPens();
        public abstract void SetStatus();
        public abstract string Title { get; }

        /// <summary>
        /// OpenWorklist must be non-null before ListType, Date, DisplayDate, Id or Description is
        /// read, since they all dereference it. Pens starts empty and neither SetPens nor SetStatus
        /// is called here.
        /// </summary>
        public ListViewModel(HerdOpenWorklist openWorklist, IMorpheusNavigationService navigationService, IHerdService herdService, IDairyService dairyService)
        {
            OpenWorklist = openWorklist;
            NavigationService = navigationService;
            _herdService = herdService;
            _dairyService = dairyService;
            Pens = new MvvmCross.ViewModels.MvxObservableCollection<PenViewModel>();
        }

        public WorklistType ListType => OpenWorklist.ListType;

        /// <summary>
        /// The tabs of a pen's animals: to-do, done and queued.
        /// </summary>
        public int ToDoIndex => 0;
        public int DoneIndex => 1;
        public int QueueIndex => 2;

        /// <summary>
        /// The tab shown for the list's animals.
        /// </summary>
        public int ActiveList { get; set; }

        public MvvmCross.ViewModels.MvxObservableCollection<PenViewModel> Pens { get; set; }

        /// <summary>
        /// Ratio of done to total, e.g. 3 of 12 gives 0.25. A zero total returns 0 rather than
        /// dividing, which in float arithmetic would give NaN.
        /// </summary>
        public float Progress => StatusTotalAnimals == 0 ? 0 : (float)StatusDoneAnimals / (float)StatusTotalAnimals;

        /// <summary>
        /// Same ratio as Progress but over ClosedPlusToBeProcessed, e.g. 9 of 12 gives 0.75.
        /// </summary>
        public float ProgressDonePlusToBeProcess => StatusTotalAnimals == 0 ? 0 : (float)ClosedPlusToBeProcessed / (float)StatusTotalAnimals;

        /// <summary>
        /// Summed from the pens on every read, separately from StatusDoneAnimals, and no change
        /// notification is raised for it.
        /// </summary>
        public int DoneAnimals => Pens.Sum(x => x.DoneItems);

        public int StatusTotalAnimals
        {
            get => _statusTotalAnimals;
            set
            {
                _statusTotalAnimals = value;
                // The dependents are raised too because ProgressLabel and both ratios are computed
                // from this count. IsComplete is not raised here.
                RaisePropertyChanged(nameof(StatusTotalAnimals));
                RaisePropertyChanged(nameof(ProgressLabel));
                RaisePropertyChanged(nameof(Progress));
                RaisePropertyChanged(nameof(ProgressDonePlusToBeProcess));
            }
        }

        public int StatusDoneAnimals
        {
            get => _statusDoneAnimals;
            set
            {
                _statusDoneAnimals = value;
                RaisePropertyChanged(nameof(StatusDoneAnimals));
                RaisePropertyChanged(nameof(ProgressLabel));
                RaisePropertyChanged(nameof(Progress));
                RaisePropertyChanged(nameof(ProgressDonePlusToBeProcess));
            }
        }

        /// <summary>
        /// Needs at least one done animal, so an empty list, where 0 equals 0, does not count as
        /// complete.
        /// </summary>
        public bool IsComplete => StatusDoneAnimals > 0 && StatusDoneAnimals == StatusTotalAnimals;

        public int ClosedPlusToBeProcessed
        {
            get => _closedPlusToBeProcessed;
            // Like the other two counters, this one raises ProgressDonePlusToBeProcess, since that
            // ratio reads it.
            set
            {
                _closedPlusToBeProcessed = value;
                RaisePropertyChanged(nameof(ClosedPlusToBeProcessed));
                RaisePropertyChanged(nameof(ProgressLabel));
                RaisePropertyChanged(nameof(Progress));
                RaisePropertyChanged(nameof(ProgressDonePlusToBeProcess));
            }
        }

        /// <summary>
        /// GroupTitle reads this flag and is empty whenever it is false.
        /// </summary>
        public bool IsFirstInDateGroup
        {
            get => _isFirstInDateGroup;
            set
            {
                _isFirstInDateGroup = value;
                RaisePropertyChanged(nameof(IsFirstInDateGroup));
            }
        }

        public bool IsDownloading => DetailStatus == DetailStatus.Incomplete;

        public bool HasCompleteDetails => DetailStatus == DetailStatus.Complete;

        public DateTimeOffset Date => OpenWorklist.ListDate;

        public string DisplayDate => OpenWorklist.ListDate.ToString(UserViewModel.ShortDateFormat, true);

        /// <summary>
        /// Example: a list dated three days ago that is first in its group gives "3 " plus
        /// Misc_DaysAgo, then " - " and the short date.
        /// </summary>
        public string GroupTitle => IsFirstInDateGroup ? GroupTitlePrefix + " - " + Date.ToString(UserViewModel.ShortDateFormat, true) : string.Empty;

        public DetailStatus DetailStatus
        {
            get => _detailStatus;
            set
            {
                _detailStatus = value;
                RaisePropertyChanged(nameof(DetailStatus));
                RaisePropertyChanged(nameof(IsDownloading));
                RaisePropertyChanged(nameof(HasCompleteDetails));
            }
        }

        public WorklistStatusViewModel Status
        {
            get => _status;
            set
            {
                _status = value;
                RaisePropertyChanged(nameof(Status));
            }
        }

        public HerdOpenWorklist OpenWorklist { get; set; }
        
        /// <summary>
        /// The setter only stores the value and raises no change notification.
        /// </summary>
        public HerdWorklist Worklist 
        { 
            get => _worklist; 
            set
            {
               _worklist = value;
            }
        }

        public ulong Id => OpenWorklist.Id;

        public string Description => OpenWorklist.ListDescription;

        protected string GroupTitlePrefix
        {
            get
            {
                // Null localized strings fall back to "". Older lists show a day count, and a list
                // dated after today gives a negative count such as -1.
                return IsToday ? LocalizedResources.Worklists_Todays_Lists ?? ""
                    : IsYesterday ? LocalizedResources.Worklists_Yesterdays_Lists ?? ""
                    : $"{DaysAgo} {LocalizedResources.Misc_DaysAgo}";
            }
        }

        /// <summary>
        /// Only calendar dates are compared. The list's date is taken in its own offset and today
        /// is taken in local time.
        /// </summary>
        protected bool IsToday => DateTime.Compare(Date.Date, DateTimeOffset.Now.Date) == 0;

        protected bool IsYesterday => (DateTimeOffset.Now.Date - Date.Date).Days == 1;

        protected int DaysAgo => (DateTimeOffset.Now.Date - Date.Date).Days;
    }
}
