/*
 * Loads the current cow's daily milk production through the herd service and turns it into one
 * DailyMilkViewModel per milking shift for the Daily tab of the cow card. ViewAppearing and
 * OnCowChanged both call GetCowDailyMilkProductionAsync. That method fills Items, DateList and
 * LastDate, and writes per-day and per-shift totals back onto the DailyMilkProduction object.
 * _currentCowId records the cow whose data was last handled, so showing the page again for the
 * same cow does not refetch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Xamarin.Essentials;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class CowDailyViewModel : HerdViewModelBase, IExtendedMvxPagedViewModel
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IHerdService _herdService;
        
        /// <summary>
        /// Id of the cow last handled by GetCowDailyMilkProductionAsync; it starts at 0, so the
        /// first ViewAppearing fetches for any cow whose Id is not 0.
        /// </summary>
        private ulong _currentCowId;
        private List<DateTimeOffset?> _dateList;

        private DateTimeOffset _lastDate;
        private DailyMilkProduction _dailyMilkProduction;

        public CowDailyViewModel(
            IMorpheusNavigationService navigationService, 
            IHerdService herdService,
            IMvxMessenger messenger) : base(navigationService, messenger)
        {
            _navigationService = navigationService;
            APIClientService = _herdService = herdService;
            Items = new MorpheusObservableCollection<DailyMilkViewModel>();
        }

        
        public string Title => LocalizedResources.Navigation_Herd_Daily;
        public CowCardSegmentItem Segment
        {
            get
            {
                return new CowCardSegmentItem(CowCardSegment.Daily, LocalizedResources.Navigation_Herd_Daily);
            }
        }

        public List<DateTimeOffset?> DateList
        {
            get => _dateList;
            private set
            {
                _dateList = value;
                RaisePropertyChanged(nameof(DateList));
            }
        }

        public string PagedViewId => nameof(CowDailyViewModel);

        public MvxObservableCollection<DailyMilkViewModel> Items { get; }

        public DateTimeOffset LastDate
        {
            get => _lastDate;
            private set
            {
                _lastDate = value;
                RaisePropertyChanged(nameof(LastDate));
            }
        }
        
        public string DailyDateFormatter => UserViewModel.DayAndMonthFormat;

        public DailyMilkProduction DailyMilkProduction
        {
            get { return _dailyMilkProduction; }
            set
            {
                SetProperty(ref _dailyMilkProduction, value);
            }
        }

        public override async void ViewAppearing()
        {
            base.ViewAppearing();

            if (_currentCowId != _navigationService.CurrentCow.Cow.Id) // only if its the first time or we've changed cow
            {
                await GetCowDailyMilkProductionAsync();

            }
        }

        protected override async void OnCowChanged()
        {
            // Returning here also skips base.OnCowChanged; _currentCowId still holds the old cow,
            // so ViewAppearing reloads once this tab is shown.
            if (DeviceInfo.Platform == DevicePlatform.Android &&
                _navigationService.CurrentCowCardTab != CowCardSegment.Daily)
            {
                return; //Avoid CowDaily to Refresh in Background when Cow Changes
            }

            base.OnCowChanged();
            await GetCowDailyMilkProductionAsync();
        }
        public async Task GetCowDailyMilkProductionAsync()
        {
            try
            {
                _navigationService.FirebaseTracker
                    .AddLog("CowDailyViewModel - Refreshing Cow DailyMilks"
                        , PriorityLevel.Trace
                        , Tags.Trace);

                var result = await RunSafe(() =>
                    _herdService.FetchCowDailyMilkAsync(_navigationService.CurrentDairy.Model.Id,
                        _navigationService.CurrentCow.Cow.Id)
                );
                
                // A null result from RunSafe empties the list and still marks the cow as handled,
                // so appearing again does not retry.
                NoInformationAvailable = result == null;
                
                if (NoInformationAvailable)
                {
                    Items.Clear();
                    _currentCowId = _navigationService.CurrentCow.Cow.Id;
                }
                else
                {
                    DailyMilkProduction = result?.SuccessValue;
                    // A result whose SuccessValue is null is shown as the empty state rather than
                    // as missing information.
                    ShowEmptyState = DailyMilkProduction == null;
                    
                    if (ShowEmptyState)
                    {
                        Items.Clear();
                        ShowEmptyState = true;
                        _currentCowId = _navigationService.CurrentCow.Cow.Id;
                        
                    }
                    else
                    {

                    lock (this)
                    {


                        // One view model per shift, numbered from 1: MilkShifts 3 gives milkings
                        // 1, 2 and 3, while MilkShifts 0 gives an empty list and so the empty
                        // state.
                        var dailyMilkviewModelList = Enumerable.Range(0, (DailyMilkProduction?.MilkShifts ?? 0))
                            .Select(m => new DailyMilkViewModel(DailyMilkProduction, m + 1)).OrderBy(d => d.Milking)
                            .ToList();

                        ShowEmptyState = !dailyMilkviewModelList.Any();
                        
                        var dateList = new List<DateTimeOffset?>();
                        var valuesList = new List<string>();

                        // Dates and day totals are collected only when there is at least one
                        // shift; otherwise DateList and TotalValues end up empty.
                        if (dailyMilkviewModelList.Count > 0)
                        {
                            DailyMilkProduction.DailyMilk?.ToList().ForEach(dm =>
                                {
                                    dateList.Add(dm.Date);
                                }
                            );
                            DailyMilkProduction.DailyMilk?.ToList().ForEach(dm =>
                                {
                                    // Each weight is converted to the user's unit system and
                                    // rounded before summing, so weights that round to 12 and 14
                                    // give a day total of "26".
                                    valuesList.Add(dm.MilkWeights.Sum( x => x.Weight.WeightInUserSystem().GetRound() ).ToString());
                                }
                            );
                        }

                        DateList = dateList;
                        
                        DailyMilkProduction.TotalValues = valuesList;
                        DailyMilkProduction.TotalValues.Reverse();

                        // Shift totals add each shift's already rounded values, e.g. expected
                        // values of 10 and 12 give an ExpectedTotal of 22.
                        DailyMilkProduction.ExpectedTotal = (dailyMilkviewModelList?.ToList()
                            .Sum(m => m.Expected.GetRound()) ?? 0);
                        DailyMilkProduction.AverageTotal = (dailyMilkviewModelList?.ToList()
                            .Sum(m => m.Average.GetRound()) ?? 0);
                        DailyMilkProduction.DeviationTotal = (dailyMilkviewModelList?.ToList()
                            .Sum(m => m.Deviation.GetRound()) ?? 0);

                        Items.ReplaceWith(dailyMilkviewModelList);
                    }

                    // The totals were changed on the existing object, which the setter above does
                    // not observe, so the change is raised explicitly.
                    await RaisePropertyChanged(nameof(DailyMilkProduction));

                    // Dates are nullable, so Max yields null when DailyMilk is empty or every date
                    // is null, and the current UTC time is used instead.
                    LastDate = DailyMilkProduction?.DailyMilk?.Max(d => d.Date) ?? DateTimeOffset.UtcNow;
                    PublishDataUpdate(result.IsOnlineResult);
                    _currentCowId = _navigationService.CurrentCow.Cow.Id;
                    }
                }
            }
            catch
            {
                // Any exception from the fetch or list building only switches to the empty state;
                // _currentCowId is left unchanged, so the next appearance tries again.
                ShowEmptyState = true;
            }
            finally
            {
                // Runs on every path so the view re-reads Items after clearing, replacement or
                // failure.
                await RaisePropertyChanged(nameof(Items));
            }
        }
    }
}
