using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Localization;
using MvvmCross.ViewModels;
using Dranovex.Api.Shared;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Data;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Domain.Services.RequestHandler;
using Dranovex.Mobile.Domain.Search;
using Dranovex.Models.Herd;
using Xamarin.Essentials;
using IdentificationType = Dranovex.Mobile.Data.Entities.IdentificationType;

namespace Dranovex.Mobile.Application.ViewModels
{
    public abstract class BaseViewModel : MvxViewModel
    {
        private const string _trimPattern = @"[,\r\n]";

        private const string DefaultValue = "-";
        private MvxAsyncCommand _helpCommand;

        private int _appliedTodoTaskFiltersCount = 0;
        private int _appliedDoneTaskFiltersCount = 0;

        protected bool _isNoMatchDialogShown = false;


        public IMvxLanguageBinder TextSource => new MvxLanguageBinder(string.Empty, GetType().Name);

        public string TrimPattern => _trimPattern;

        public enum OnErrorResponse
        {
            TryAgain,
            PreGeneration,
            Cancel
        };

        public IMorpheusNavigationService NavigationService { get; set; }
        public MvxObservableCollection<CowIdentityFilter> IdentityFilters { get; set; }
        public IServiceBase APIClientService { get; set; }

        public ISoundHelper SoundHelper { get; set; }

        public CowItemDefinition GetCurrentIdentifierByDefault => NavigationService.CurrentIdentityFilterDefault;
        public CowItemDefinition GetCurrentIdentifierSelected => NavigationService.CurrentUser?.CurrentIdentityFilter?.ItemDefinition ?? GetCurrentIdentifierByDefault;

        public bool IsDotIdFactorEnabled => NavigationService.IsDotIdFactorEnabled;

        public ICommand HelpCommand { get { return _helpCommand ?? (_helpCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync)); } }

        protected string GetIdentifyValue(CowIndex cowIndex)
        {
            try
            {
                if (cowIndex == null)
                    return DefaultValue;

                var currentIdentifyFilter = (StandardItemNumber?)GetCurrentIdentifierSelected?.StandardItemNumber;
                switch (currentIdentifyFilter)
                {
                    case StandardItemNumber.ID:
                        {
                            if (NavigationService.IsDotIdFactorEnabled && GetCurrentIdentifierByDefault.StandardItemNumber == (int)StandardItemNumber.ID)
                            {
                                return !string.IsNullOrEmpty(cowIndex?.DisplayCowNumber) ? cowIndex.DisplayCowNumber : DefaultValue;
                            }

                            return string.IsNullOrEmpty(cowIndex?.CowNumber.ToString()) ? DefaultValue : cowIndex.CowNumber.ToString();
                        }
                    case StandardItemNumber.BNAME:
                        return !string.IsNullOrEmpty(cowIndex.CowName) ? cowIndex.CowName : DefaultValue;
                    case StandardItemNumber.REG:
                        return !string.IsNullOrEmpty(cowIndex.IsoId) ? cowIndex.IsoId : DefaultValue;
                    case StandardItemNumber.CNTL:
                        return cowIndex.ControlNumber == 0 ? DefaultValue : cowIndex.ControlNumber?.ToString();
                    case StandardItemNumber.EID:
                        return !string.IsNullOrEmpty(cowIndex.ElectronicId) ? cowIndex.ElectronicId : DefaultValue;
                    case StandardItemNumber.VISID:
                        return !string.IsNullOrEmpty(cowIndex.VisibleId) ? cowIndex.VisibleId : DefaultValue;
                    default:
                        return cowIndex.DisplayCowNumber;
                }
            }
            catch (Exception)
            {
                return cowIndex.DisplayCowNumber;
            }
        }

        protected async Task<OnErrorResponse> FlowOnErrorCPGeneration(DairySummaryViewModel dairySummary)
        {
            var data = new MorpheusDialogParameters
            {
                Title = LocalizedResources.CP_OnDemand_Error_Title,
                Description = LocalizedResources.CP_OnDemand_Error_Description,
                SecondaryActionText = LocalizedResources.CP_OnDemand_Error_TryAgain.ToUpper(),
                PrimaryActionText = LocalizedResources.CP_OnDemand_Error_PreGeneration.ToUpper(),
                PrimaryActionDetailsText = string.Format(LocalizedResources.CP_OnDemand_Error_PreGeneration_Details, dairySummary?.Summary?.HerdPackageMetadata?.LastModified.ToString(dairySummary?.TimeZone, false, UserViewModel.ShortDateFormat) ?? string.Empty),
                ShowCancel = true
            };
            var result = await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(data);


            if (result == MorpheusDialogViewModel.UserAction.BackAction)
            {
                return OnErrorResponse.Cancel;
            }

            return result == MorpheusDialogViewModel.UserAction.SecondaryAction
                ? OnErrorResponse.TryAgain
                : OnErrorResponse.PreGeneration;

        }


        protected CowSearchPattern? GetPatternToSearch()
        {
            switch ((StandardItemNumber?)GetCurrentIdentifierSelected?.StandardItemNumber)
            {
                case StandardItemNumber.ID:
                    return null;
                case StandardItemNumber.BNAME:
                    return CowSearchPattern.Bname;
                case StandardItemNumber.REG:
                    return CowSearchPattern.IsoId;
                case StandardItemNumber.CNTL:
                    return CowSearchPattern.ControlNumber;
                case StandardItemNumber.EID:
                    return CowSearchPattern.ElectronicId;
                case StandardItemNumber.VISID:
                    return CowSearchPattern.VisibleId;
                default:
                    return null;
            }
        }

        protected string GetSourceFarmName(ulong sourceFarmId)
        {
            if (sourceFarmId == 0)
                return string.Empty;

            return NavigationService.CurrentDairy.SourceFarms.FirstOrDefault(sf => sf.Id == sourceFarmId)?.SourceFarmName ?? string.Empty;
        }

        public bool HasWriteAccess => NavigationService?.CurrentDairyWriteAccess ?? false;

        public bool AllPenMode => NavigationService?.AllPenMode ?? false;

        public string SetEnvironmentToString(string value)
        {
#if DEVELOPMENT
            value += " " + ConfigurationResolver.CurrentConfiguration;
#endif
            return value;
        }

        public async Task<T> RunSafe<T>(Func<Task<T>> task)
        {
            try
            {
                return await task();
            }
            catch (TimeoutException ex_timeout)
            {
                await DisplaySimpleAlert(LocalizedResources.Title_Error_Service, LocalizedResources.Description_Error_Service_TimeOut);
                NavigationService?.FirebaseTracker.LogException(ex_timeout, NavigationService?.GetExceptionInfo());
                return default(T);
            }
            catch (UnauthorizedAccessException ex_unauthorized_access)
            {
                await APIClientService?.EnsureSessionClient();
                NavigationService?.FirebaseTracker.LogException(ex_unauthorized_access, NavigationService?.GetExceptionInfo());
                try
                {
                    return await task();
                }
                catch (Exception ex_retry)
                {
                    NavigationService?.FirebaseTracker.LogException(ex_retry, NavigationService?.GetExceptionInfo());
                    return default(T);
                }
            }
            catch (Exception e)
            {
                NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
                return default(T);
            }
        }

        public async Task RunSafe(Func<Task> task)
        {
            try
            {
                await task();
            }
            catch (TimeoutException ex_timeout)
            {
                NavigationService?.FirebaseTracker.LogException(ex_timeout, NavigationService?.GetExceptionInfo());
                await DisplaySimpleAlert(LocalizedResources.Title_Error_Service, LocalizedResources.Description_Error_Service_TimeOut);
            }
            catch (UnauthorizedAccessException ex_unauthorized_access)
            {
                NavigationService?.FirebaseTracker.LogException(ex_unauthorized_access, NavigationService?.GetExceptionInfo());
                await APIClientService?.EnsureSessionClient();
                try
                {
                    await task();
                }
                catch (Exception ex_retry)
                {
                    NavigationService?.FirebaseTracker.LogException(ex_retry, NavigationService?.GetExceptionInfo());
                }
            }
            catch (Exception e)
            {
                NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
            }
        }

        public async Task<bool> DisplayTagAssignationDialog(string electronicId, IHerdService herdService)
        {
            NavigationService.IdentificationType = IdentificationType.Electronic;
            string scannedEID = Regex.Replace(electronicId, TrimPattern, string.Empty);
            var cowId = await herdService.FetchCowIdByElectronicIdAsync(scannedEID, NavigationService.CurrentDairySummary.Id, NavigationService.DairyScannableIdsItems);

            if (cowId != default(ulong))
            {
                var cow = await RunSafe(() => herdService.FetchCowAsync(NavigationService.CurrentDairy.Model.Id, cowId));

                NavigationService.FirebaseTracker.AddLog($"{nameof(HerdViewModel)} - Selected cow - CowId: {cow?.Id} - CowNumber: {cow?.CowNumber} - PenId: {cow?.Pen.Id}"
                                , PriorityLevel.Trace
                                , Tags.Trace);

                if (cow != null)
                {
                    NavigationService.DataSourceCowcard = DataSourceType.DataBase;
                    NavigationService.CurrentCow = new CowViewModel(cow, herdService);
                    await NavigationService.Navigation.Navigate<CowCardViewModel>();
                }
                return false;
            }
            else
            {
                if (!_isNoMatchDialogShown)
                {

                    if (NavigationService.CurrentDairyWriteAccess && NavigationService.CurrentDairy.EnableEditItems)
                    {
                        var showAssingRFIDDialog = NavigationService.DairySelectableItemsToShow?.Count > 0;
                        var dialogParameters = new MorpheusDialogParameters
                        {
                            Title = string.Format(LocalizedResources.RfId_NoMatchFoundTitle, scannedEID),
                            Description = showAssingRFIDDialog ? string.Format(LocalizedResources.RfId_NoMatchFoundMessage, scannedEID) : LocalizedResources.RfId_NoAssignableItemsMessage,
                            PrimaryActionText = showAssingRFIDDialog ? LocalizedResources.Misc_Ignore.ToUpper() : string.Empty,
                            SecondaryActionText = showAssingRFIDDialog ? LocalizedResources.Misc_Assign.ToUpper() : LocalizedResources.Misc_Ignore.ToUpper(),
                            PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction
                        };

                        _isNoMatchDialogShown = true;
                        SoundHelper.PlayNoMatchFoundForRFIDSound();

                        var assignConfirmed = await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParameters)
                                     == MorpheusDialogViewModel.UserAction.SecondaryAction;

                        _isNoMatchDialogShown = false;

                        if (assignConfirmed && showAssingRFIDDialog)
                        {
                            NavigationService.ElectronicId = scannedEID;
                            NavigationService.FlowToRunAfterTagAssignment = TagAssignationEvent.DefaultTabsFlow;
                            NavigationService.RunFlowForAssignTag = true;
                        }

                        return assignConfirmed && showAssingRFIDDialog;
                    }
                    else
                    {
                        var dialogParameters = new MorpheusDialogParameters
                        {
                            Title = LocalizedResources.RfId_NoCowNumber,
                            Description = LocalizedResources.RfId_ScannedNoCowNumber,
                            PrimaryActionText = LocalizedResources.Misc_SearchManually.ToUpper(),
                            SecondaryActionText = LocalizedResources.Misc_Close.ToUpper()
                        };

                        _isNoMatchDialogShown = true;
                        var manualSearchConfirmed = await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParameters)
                                     == MorpheusDialogViewModel.UserAction.PrimaryAction;

                        _isNoMatchDialogShown = false;

                        return manualSearchConfirmed;
                    }
                }
            }
            return false;
        }

        public async Task UpdateScannableAndAssignableItemsAsync(IHerdService herdService, ulong dairyId)
        {
            try
            {
                if (herdService != null && dairyId != default(ulong))
                {

                    NavigationService.DairyAssignableIdsItems = (List<int>)await RunSafe(() => herdService.GetAssignableIdsItemsAsync(dairyId));
                    NavigationService.DairyScannableIdsItems = (List<int>)await RunSafe(() => herdService.GetScannableIdsItemsAsync(dairyId));


                    NavigationService.DairySelectableItemsToShow = NavigationService.DairyScannableIdsItems != null && NavigationService.DairyAssignableIdsItems != null ? NavigationService.DairyScannableIdsItems
                                                                                                .Where(scannableItemId => NavigationService.DairyAssignableIdsItems
                                                                                                .Any(assignableItemId => assignableItemId == scannableItemId)).ToList()
                                                                                                : new List<int>();

                }
            }
            catch (Exception) { }
        }

        public void ClearIdentifierFilters()
        {
            foreach (var item in IdentityFilters)
                item.IsSelected = false;

        }

        public void SelectSpecificFilter(CowIdentityFilter filter)
        {
            ClearIdentifierFilters();

            for (int i = 0; i < IdentityFilters.Count; i++)
            {
                if (filter.ItemDefinition.StandardItemNumber == IdentityFilters[i].ItemDefinition.StandardItemNumber)
                {
                    IdentityFilters[i].IsSelected = true;
                    NavigationService.CurrentUser.CurrentIdentityFilter = IdentityFilters[i];
                }
            }

            RaisePropertyChanged(nameof(IdentityFilters));
        }

        public void GetIdentifyFilters()
        {
            IdentityFilters = new MvxObservableCollection<CowIdentityFilter>();
            foreach (var itemDefinition in NavigationService.DairyCowIdentityFilters)
                IdentityFilters.Add(new CowIdentityFilter(itemDefinition, false));

            if (NavigationService.CurrentUser.CurrentIdentityFilter == null) NavigationService.CurrentUser.CurrentIdentityFilter = IdentityFilters.FirstOrDefault();

            if (NavigationService.CurrentUser.CurrentIdentityFilter != null)
                NavigationService.CurrentUser.CurrentIdentityFilter.IsSelected = true;

            if (IdentityFilters.Count > 0)
                RaisePropertyChanged(nameof(IdentityFilters));
        }

        private async Task DisplaySimpleAlert(string title, string description)
        {
            var dialogParams = new MorpheusDialogParameters()
            {
                Title = title,
                Description = description,
                SecondaryActionText = LocalizedResources.Misc_Close,
                PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction
            };

            await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParams);
        }
        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            var networkHelper = Mvx.IoCProvider.Resolve<INetworkHelper>();

            if (!networkHelper.CheckConnection(needInternet: true))
                return;

            await Browser.OpenAsync(new Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation), BrowserLaunchMode.SystemPreferred);
        }

        protected List<TaskItemViewModel> OrderTasks(List<TaskItemViewModel> taskItemViewModels)
        {
            switch ((StandardItemNumber?)GetCurrentIdentifierSelected?.StandardItemNumber)
            {
                case StandardItemNumber.ID:
                    return taskItemViewModels.OrderBy(a => a.CowIndex?.CowNumber).ThenBy(b => b.ActionDate).ThenBy(c => c.TaskName).ToList();
                case StandardItemNumber.BNAME:
                    return taskItemViewModels.OrderBy(a => a.CowName).ThenBy(b => b.ActionDate).ThenBy(c => c.TaskName).ToList();
                case StandardItemNumber.REG:
                    return taskItemViewModels.OrderBy(a => a.IsoId).ThenBy(b => b.ActionDate).ThenBy(c => c.TaskName).ToList();
                case StandardItemNumber.CNTL:
                    return taskItemViewModels.OrderBy(a => a.ControlNumber).ThenBy(b => b.ActionDate).ThenBy(c => c.TaskName).ToList();
                case StandardItemNumber.EID:
                    return taskItemViewModels.OrderBy(a => a.ElectronicId).ThenBy(b => b.ActionDate).ThenBy(c => c.TaskName).ToList();
                case StandardItemNumber.VISID:
                    return taskItemViewModels.OrderBy(a => a.VisibleId).ThenBy(b => b.ActionDate).ThenBy(c => c.TaskName).ToList();
                default:
                    return taskItemViewModels.OrderBy(a => a.CowIndex?.CowNumber).ThenBy(b => b.ActionDate).ThenBy(c => c.TaskName).ToList();
            }
        }

        public void ApplyTaskFilters()
        {
            if (NavigationService.TaskFilterViewModelInstance == null)
            {
                _appliedTodoTaskFiltersCount = 0;
                _appliedDoneTaskFiltersCount = 0;

                var orderedTodo = OrderTasks(NavigationService.TodoTasks());
                var orderedDone = OrderTasks(NavigationService.DoneTasks());

                NavigationService.TodoFilteredTask.ReplaceWith(orderedTodo);
                NavigationService.DoneFilteredTask.ReplaceWith(orderedDone);

                NavigationService.TodoAppliedTaskFiltersCount = _appliedTodoTaskFiltersCount;
                NavigationService.DoneAppliedTaskFiltersCount = _appliedDoneTaskFiltersCount;
            }
            else
            {
                NavigationService.TaskFilterViewModelInstance.ApplyTaskFiltersSetup();
            }
        }
    }
}
