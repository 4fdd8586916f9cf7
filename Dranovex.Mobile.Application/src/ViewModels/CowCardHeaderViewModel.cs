/*
 * Drives the header of a cow card: it wraps the current cow, works out milk and meat withdrawal
 * flags and day counts, and builds the row of titled header values. The next and previous commands
 * step through a list fixed at construction, either today's open-task cows or the filtered herd,
 * and wrap around at either end. Each step fetches the chosen cow and refreshes the flags at once
 * without header items. It then hands the cow to the loader built by the Debounce helper, which
 * stores it as the navigation service's current cow and rebuilds the header. The _isBusy flag
 * stops a second step from starting while a fetch is running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using NodaTime;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;
using ReproductionCode = Dranovex.Mobile.Data.Entities.ReproductionCode;
using IdentificationType = Dranovex.Mobile.Data.Entities.IdentificationType;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class CowCardHeaderViewModel : BaseViewModel
    {
        /// <summary>
        /// Read on each use, so withdrawal alerts and day counts are measured against the moment a
        /// card is refreshed.
        /// </summary>
        private static DateTimeOffset DefaultAlertComparisonDate => DateTimeOffset.UtcNow;
        private readonly IHerdService _herdService;
        /// <summary>
        /// LoadCow wrapped by the Debounce helper with an argument of 333; ChangeCow calls this
        /// wrapper after each fetch rather than calling LoadCow directly.
        /// </summary>
        private readonly Action<Cow> _debouncedCowLoader;
        private readonly DairyProductsHelper _dairyProductsHelper;
        /// <summary>
        /// Filled by LoadHeaderTitles on the first GetHeaderTitle call and kept for this instance's
        /// lifetime; holds exactly the eight item numbers that FillHeaderItems asks for.
        /// </summary>
        private Dictionary<SacredItemNumber, string> _headerTitles;
        /// <summary>
        /// Navigation order for next and previous, copied once in SetupDataSource; later changes to
        /// the herd or tasks do not reach it.
        /// </summary>
        private IList<CowIndexViewModel> _dataSource;
        private CowViewModel _cow;
        private bool _hasMilkWithhold;
        private bool _hasMeatWithhold;
        /// <summary>
        /// Whole days between now and the milk withdrawal date, never negative; see Refresh for how
        /// it is rounded.
        /// </summary>
        private int _milkWithdrawal;
        private int _meatWithdrawal;
        /// <summary>
        /// Set when a next or previous step starts, and cleared by ChangeCow or by the step's catch
        /// block.
        /// </summary>
        private bool _isBusy;

        public CowCardHeaderViewModel(IMorpheusNavigationService navigationService, IHerdService herdService, DairyProductsHelper dairyProductsHelper)
        {
            NavigationService = navigationService;
            _herdService = herdService;
            HeaderItems = new MorpheusObservableCollection<TitleValueViewModel>();
            ShowNextCow = new MvxAsyncCommand(ShowNextCowExecuteAsync);
            ShowPreviousCow = new MvxAsyncCommand(ShowPreviousCowExecuteAsync);
            // No cow is passed, so this loads the navigation service's current cow.
            Refresh(null);
            DairySummary = new DairySummaryViewModel(NavigationService?.CurrentDairySummary);
            _debouncedCowLoader = Dranovex.Mobile.Application.Helpers.TaskExtensions.Debounce<Cow>(LoadCow, 333);
            _dairyProductsHelper = dairyProductsHelper;

            // The navigation list is fixed here, so a card opened from today's tasks steps only
            // through cows with open tasks.
            SetupDataSource();
        }

        public MvxObservableCollection<TitleValueViewModel> HeaderItems { get; }

        public DairySummaryViewModel DairySummary { get; }

        public CowViewModel Cow
        {
            get => _cow;
            set
            {
                _cow = value;
                RaisePropertyChanged(() => Cow);
            }
        }

        public bool HasMilkWithhold
        {
            get => _hasMilkWithhold;
            set
            {
                _hasMilkWithhold = value;
                RaisePropertyChanged(() => HasMilkWithhold);
            }
        }

        public bool HasMeatWithhold
        {
            get => _hasMeatWithhold;
            set
            {
                _hasMeatWithhold = value;
                RaisePropertyChanged(() => HasMeatWithhold);
            }
        }

        public int MilkWithdrawalDaysDifference
        {
            get => _milkWithdrawal;
            set
            {
                _milkWithdrawal = value;
                RaisePropertyChanged(() => MilkWithdrawalDaysDifference);
            }
        }

        public int MeatWithdrawalDaysDifference
        {
            get => _meatWithdrawal;
            set
            {
                _meatWithdrawal = value;
                RaisePropertyChanged(() => MeatWithdrawalDaysDifference);
            }
        }

        public ICommand ShowNextCow { get; }
        public ICommand ShowPreviousCow { get; }

        public event EventHandler LoadingData;

        public bool EnableNavigationCows => !NavigationService.DisableCowNavigation;

        public string CowAgeType => Cow.Cow.CowType.ToDescriptiveString().ToUpperInvariant();

        public string CowStatus => Cow.Cow.Status.ToDescriptiveString().ToUpperInvariant();

        /// <summary>
        /// The milk warning is hidden for males and for the beef product type; the meat warning
        /// below is hidden only for beef.
        /// </summary>
        public bool ShowMilkWarning => !Cow.Cow.Male && _dairyProductsHelper.ProductType != DairyProductType.Beef;

        public bool ShowMeatWarning => _dairyProductsHelper.ProductType != DairyProductType.Beef;

        public bool ShowBnameOrFname => NavigationService.CurrentDairy.BnameEnabled || NavigationService.CurrentDairy.SourceFarms.Count > 0;

        /// <summary>
        /// With BnameEnabled on, this shows the cow's name even if it is empty; otherwise it shows
        /// the source farm name, or an empty string when that is blank.
        /// </summary>
        public string DisplayName => NavigationService.CurrentDairy.BnameEnabled ? Cow.Cow.Name : !string.IsNullOrWhiteSpace(Cow.Cow.SourceFarmName) ? Cow.Cow.SourceFarmName : string.Empty;

        private void SetupDataSource()
        {
            switch (NavigationService.DataSourceCowcard)
            {
                case DataSourceType.OpenTask:
                    // A cow with several open tasks appears once, at the position of its first
                    // task after OrderTasks, because Distinct keeps first occurrences as judged by
                    // CowIndexViewModel equality.
                    _dataSource = OrderTasks(NavigationService.TodayTasks.ToList())
                        .Select(c => c.Cow)
                        .Distinct()
                        .ToList();
                    break;
                case DataSourceType.Herd:
                case DataSourceType.Index:
                default:
                    // ToList takes a snapshot of the filtered herd as it stands now.
                    _dataSource = NavigationService.FilteredHerd.ToList();
                    break;
            }
        }

        /// <summary>
        /// Declared async void so that the constructor and ChangeCow can call it without awaiting,
        /// which means every exception must be caught and logged here. ChangeCow passes
        /// fillHeaderItems false because the debounced LoadCow rebuilds the header afterwards.
        /// </summary>
        public async void Refresh(Cow cow, bool fillHeaderItems = true)
        {
            try
            {
                // A null cow falls back to the navigation service's current cow.
                Cow = new CowViewModel(cow ?? NavigationService?.CurrentCow?.Cow, _herdService);
                // This runs on the thread pool and is not awaited, so CurrentCowIndex may change
                // after the rest of Refresh. It gets the default value when the cow is not in the
                // filtered herd.
                Task.Run(() => NavigationService.CurrentCowIndex = NavigationService.FilteredHerd.FirstOrDefault(x => x.Index.DairyCowId == Cow.Cow.Id));

                NavigationService.FirebaseTracker.AddLog($"{nameof(CowCardHeaderViewModel)} - Refreshing data - CowId: {Cow.Cow.Id} - CowNumber: {Cow.Cow.CowNumber}",
                    PriorityLevel.Trace, Tags.Trace);

                RaisePropertyChanged(() => CowAgeType);

                // A null date makes the lifted comparison null, and null > 0 is false, so a cow
                // with no date has no withhold. A date equal to now is not a withhold either.
                HasMilkWithhold = Cow.Cow.MilkWithdrawalDate?.CompareTo(DefaultAlertComparisonDate) > 0;

                HasMeatWithhold = Cow.Cow.BeefWithdrawalDate?.CompareTo(DefaultAlertComparisonDate) > 0;

                // This is the size of the gap rounded up, whichever side of now the date falls. A
                // date 2.3 days ahead gives -2.3, then abs 2.3, then ceiling 3; a date 1.5 days
                // past gives 2. HasMilkWithhold tells which side the date is on, and a missing
                // date gives 0.
                MilkWithdrawalDaysDifference = (int)Math.Ceiling(Math.Abs(Cow?.Cow?.MilkWithdrawalDate is null
                    ? 0d
                    : (DefaultAlertComparisonDate - (DateTimeOffset)Cow.Cow.MilkWithdrawalDate).TotalDays));

                MeatWithdrawalDaysDifference = (int)Math.Ceiling(Math.Abs(Cow?.Cow?.BeefWithdrawalDate is null
                    ? 0d
                    : (DefaultAlertComparisonDate - (DateTimeOffset)Cow.Cow.BeefWithdrawalDate).TotalDays));

                if (fillHeaderItems)
                    FillHeaderItems();

                if (fillHeaderItems && ShowBnameOrFname)
                    RaisePropertyChanged(() => DisplayName);

                RaisePropertyChanged(() => ShowMilkWarning);
                RaisePropertyChanged(() => ShowMeatWarning);

                // Open task counts are refreshed only for dairies with task updating enabled. This
                // await is the first point where Refresh returns control to its caller.
                if (NavigationService.CurrentDairy.EnableUpdateTasks)
                {
                    await NavigationService.RefreshOpenTaskCount(NavigationService.CurrentDairySummary, Cow);
                }
            }
            catch (Exception exception)
            {
                DiagnosticsHelper.Instance.ProcessException(exception);
                NavigationService.FirebaseTracker.LogException(exception, NavigationService?.GetExceptionInfo());
            }
        }

        private async Task ShowPreviousCowExecuteAsync()
        {
            try
            {
                // Guards against a second tap while a fetch is running; ChangeCow clears the flag,
                // and a failed fetch clears it in the catch block.
                if (_isBusy) return;
                _isBusy = true;
                // Reversing the list turns the item after the current cow into its predecessor.
                // With [A, B, C] and current B, the reversed list is C, B, A; SkipWhile leaves B,
                // A, and Skip(1) gives A. With current A, or a cow not in the list, nothing
                // remains and the step wraps to the last cow, C. An empty list makes Last throw,
                // and the catch handles it.
                var previousCow = _dataSource
                                      .Reverse()
                                      .SkipWhile(c => c.Index.DairyCowId != Cow.Cow.Id)
                                      .Skip(1)
                                      .FirstOrDefault() ?? _dataSource.Last();

                NavigationService.IdentificationType = IdentificationType.CowNumber;

                await ChangeCow(previousCow);
            }
            catch (Exception ex)
            {
                // Cleared here so that a failed fetch does not lock out later taps.
                _isBusy = false;
                DiagnosticsHelper.Instance.ProcessException(ex);
                NavigationService.FirebaseTracker.AddLog($"{nameof(CowCardHeaderViewModel)} - Exception on Previous action.", PriorityLevel.Error, Tags.Error);
                NavigationService.FirebaseTracker.LogException(ex, NavigationService?.GetExceptionInfo());
            }
        }

        private async Task ShowNextCowExecuteAsync()
        {
            try
            {
                if (_isBusy) return;
                _isBusy = true;
                // With [A, B, C], current B gives C, while current C or a cow not in the list
                // wraps to A. An empty list yields null, so ChangeCow throws on nextCow.Index and
                // the catch handles it.
                var nextCow = _dataSource
                                  .SkipWhile(c => c.Index.DairyCowId != Cow.Cow.Id)
                                  .Skip(1)
                                  .FirstOrDefault() ?? _dataSource.FirstOrDefault();

                NavigationService.IdentificationType = IdentificationType.CowNumber;

                await ChangeCow(nextCow);
            }
            catch (Exception ex)
            {
                _isBusy = false;
                DiagnosticsHelper.Instance.ProcessException(ex);
                NavigationService.FirebaseTracker.AddLog($"{nameof(CowCardHeaderViewModel)} - Exception on Next action.", PriorityLevel.Error, Tags.Error);
                NavigationService.FirebaseTracker.LogException(ex, NavigationService?.GetExceptionInfo());
            }
        }

        private async Task ChangeCow(CowIndexViewModel nextCow)
        {
            // Fetches the full cow record from the herd service by dairy id and cow id.
            var cow = await _herdService.FetchCowAsync(NavigationService.CurrentDairy.Model.Id, nextCow.Index.DairyCowId);
            // Updates the cow and withdrawal fields at once but leaves the header items to the
            // loader below. Refresh is not awaited, so its task count refresh may finish after
            // this method does.
            Refresh(cow, false);
            _debouncedCowLoader(cow);
            // The flag is cleared only after the fetch and the hand-off are done, though the
            // header rebuild may still be pending in the loader.
            _isBusy = false;
        }

        private void LoadCow(Cow cow)
        {
            // Publishes the cow as the navigation service's current cow, which Refresh(null) falls
            // back to.
            NavigationService.CurrentCow = new CowViewModel(cow, _herdService);
            FillHeaderItems();

            if (ShowBnameOrFname)
                RaisePropertyChanged(() => DisplayName);
        }

        private void FillHeaderItems()
        {
            // Serializes rebuilds that may come from both Refresh and the debounced loader, so
            // that one header list is built and swapped in at a time.
            lock (this)
            {
                var local = Cow.Cow;
                var isCalf = local.CowType == CowType.Calf;
                var isPregnant = local.ReproductionCode == ReproductionCode.EarlyPregnant || local.ReproductionCode == ReproductionCode.LatePregnant;
                // A cow counts as archived when it is dead or has the archived reproduction code;
                // pregnant covers only early and late pregnancy.
                var isArchived = !local.Alive || local.ReproductionCode == ReproductionCode.Archived;

                // Pen, lactation and reproduction code are always shown; a null reproduction-code
                // name becomes an empty value.
                var headerItems = new List<TitleValueViewModel>
                {
                    new TitleValueViewModel(0.105f, GetHeaderTitle(SacredItemNumber.PEN, LocalizedResources.Herd_Header_Pen), $"{local.Pen.PenNumber}"),
                    new TitleValueViewModel(0.13f, GetHeaderTitle(SacredItemNumber.LACT, LocalizedResources.Herd_Header_Lactation), $"{local.CurrentLactation}"),
                    new TitleValueViewModel(0.17f, GetHeaderTitle(SacredItemNumber.RC, LocalizedResources.Herd_Header_ReproductionCode),
                        local.ReproductionCode.ToDescriptiveName() ?? "")
                };

                // At lactation 0 the column shows age in days under the fixed localized title,
                // never the dairy's item name; otherwise it shows days in milk under the dairy's
                // DIM title.
                headerItems.Add(new TitleValueViewModel(0.13f,
                    (local.CurrentLactation == 0 ? LocalizedResources.Herd_Header_AgeInDays : GetHeaderTitle(SacredItemNumber.DIM, LocalizedResources.Herd_Header_DaysInMilk)) ?? "",
                    $"{(local.CurrentLactation == 0 ? local.AgeInDays : local.DaysInMilk)}"));

                // Calves skip the heat and carried-calf columns.
                if (!isCalf)
                {
                    headerItems.Add(new TitleValueViewModel(0.13f, GetHeaderTitle(SacredItemNumber.DSLH, LocalizedResources.Herd_Header_DaysSinceLastHeat),
                        $"{local.DaysSinceLastHeat}"));
                    headerItems.Add(new TitleValueViewModel(0.105f, GetHeaderTitle(SacredItemNumber.DCC, LocalizedResources.Herd_Header_DaysCarriedCalf),
                        $"{local.DaysCarriedCalf}"));
                }

                // Archived cows show the archive date in the last column, and live non-calves show
                // projected calving, or "-" when not pregnant. A calf that is not archived gets
                // neither, so it ends with four items, against seven for an adult.
                if (isArchived)
                    headerItems.Add(new TitleValueViewModel(0.17f, GetHeaderTitle(SacredItemNumber.ArchivedDate, LocalizedResources.Herd_Header_ArchivedDate),
                                                            $"{local.ArchiveDate.ToString(UserViewModel.ShortDateFormat, timeZoneAware: true)}"));
                else if (!isCalf)
                    headerItems.Add(new TitleValueViewModel(0.17f, GetHeaderTitle(SacredItemNumber.DUE, LocalizedResources.Herd_Header_ProjectedCalving), isPregnant
                        ? $"{local.ProjectedCalving.ToString(UserViewModel.ShortDateFormat, timeZoneAware: true)}"
                        : "-"));

                // ReplaceWith swaps the whole contents in one call instead of adding items one by
                // one.
                HeaderItems.ReplaceWith(headerItems);

                RaisePropertyChanged(() => HeaderItems);
                RaisePropertyChanged(() => CowStatus);
            }
        }

        private string GetHeaderTitle(SacredItemNumber itemNumber, string defaultValue = "")
        {
            // Titles load once per instance, so if the dairy's items change later, the cache keeps
            // the old names.
            if (_headerTitles == null)
                _headerTitles = new Dictionary<SacredItemNumber, string>();

            if (_headerTitles.Count == 0)
                LoadHeaderTitles();

            // The indexer throws for any item number outside the eight loaded ones. An empty or
            // whitespace name from the dairy falls back to defaultValue.
            return !string.IsNullOrWhiteSpace(_headerTitles[itemNumber]) ? _headerTitles[itemNumber] : defaultValue;
        }

        private void LoadHeaderTitles()
        {
            _headerTitles.Add(SacredItemNumber.PEN, GetItemName(SacredItemNumber.PEN));
            _headerTitles.Add(SacredItemNumber.LACT, GetItemName(SacredItemNumber.LACT));
            _headerTitles.Add(SacredItemNumber.RC, GetItemName(SacredItemNumber.RC));
            _headerTitles.Add(SacredItemNumber.DIM, GetItemName(SacredItemNumber.DIM));
            _headerTitles.Add(SacredItemNumber.DSLH, GetItemName(SacredItemNumber.DSLH));
            _headerTitles.Add(SacredItemNumber.DCC, GetItemName(SacredItemNumber.DCC));
            _headerTitles.Add(SacredItemNumber.ArchivedDate, GetItemName(SacredItemNumber.ArchivedDate));
            _headerTitles.Add(SacredItemNumber.DUE, GetItemName(SacredItemNumber.DUE));
        }

        private string GetItemName(SacredItemNumber itemNumber)
        {
            // Matches on the enum's integer value; a missing item or a null name gives an empty
            // string, which GetHeaderTitle replaces with the localized default.
            return NavigationService.CurrentDairy.Items.FirstOrDefault(i => i.ItemNumber == (int)itemNumber)?.Name ?? string.Empty;
        }

        public enum ArrowType { Prev, Next }
    }
}
