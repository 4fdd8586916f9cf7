/*
 * Lets the user choose the right-hand graph axis for a CowTestDaysViewModel parent. Prepare stores
 * the parent and copies its current right axis into the static SelectedAxis. Item taps update
 * SelectedAxis and the highlights. Confirm pushes the choice to the parent and closes the screen,
 * while Cancel restores SelectedAxis from the parent and closes it.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Dranovex.Mobile.Application.Graphs;
using Dranovex.Mobile.Application.Navigation;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Linq;
using System;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class CowTestDaysAxisSelectionViewModel : MvxViewModel<CowTestDaysViewModel>
    {
        private readonly IMorpheusNavigationService _navigationService;
        private CowTestDaysViewModel _parent;
        public CowTestDaysAxisSelectionViewModel(IMorpheusNavigationService navigationService)
        {
            _navigationService = navigationService;
            ConfirmCommand = new MvxAsyncCommand(ConfirmCommandExecute);
            CancelCommand = new MvxAsyncCommand(CancelCommandExecute);
            AxisItems = new ObservableCollection<CowTestDaysAxisItemViewModel>();
            SelectAxisItemCommand = new MvxCommand<CowTestDaysAxisItemViewModel>(SelectAxisCommandExecute);

            // Builds one item per Axis enum value. An item is highlighted when its integer value
            // equals the Id of the static SelectedAxis at construction time, which is before
            // Prepare runs.
            Enum.GetValues(typeof(TestDaysChartDefinition.Axis))
                .OfType<TestDaysChartDefinition.Axis>()
                .ToList()
                .ForEach(axis => AxisItems.Add(new CowTestDaysAxisItemViewModel(axis) { Selected = (int)axis == SelectedAxis.Id, SelectAxisCommand = SelectAxisItemCommand }));
        }

        public ObservableCollection<CowTestDaysAxisItemViewModel> AxisItems { get; }
        /// <summary>
        /// Static, so the choice outlives this screen and is what CowTestDaysViewModel reads when
        /// it builds or reloads its graph; it starts as fat percentage.
        /// </summary>
        public static AxisDefinition SelectedAxis { get; set; } = TestDaysChartDefinition.Axes.PercentageFat;
        public IMvxCommand<CowTestDaysAxisItemViewModel> SelectAxisItemCommand { get; }
        public ICommand ConfirmCommand { get; }
        public ICommand CancelCommand { get; }

        public override void Prepare(CowTestDaysViewModel parent)
        {
            _parent = parent;
            SelectedAxis = parent.Graph.RightAxis;
        }

        private async Task CancelCommandExecute()
        {            
            SelectedAxis = _parent.Graph.RightAxis;
            await _navigationService.Navigation.Close(this);
        }

        private async Task ConfirmCommandExecute()
        {
            _parent.ChangeRightAxis(SelectedAxis);
            await _navigationService.Navigation.Close(this);
        }

        private void SelectAxisCommandExecute(CowTestDaysAxisItemViewModel selectedAxis)
        {
            // Only the tapped item keeps its own flag set, although Milk still reads as selected.
            AxisItems.ToList().ForEach(axis => axis.Selected = axis.AxisType == selectedAxis.AxisType);
            // Relies on AxesList being ordered to match the enum's integer values; for example, an
            // axis value of 3 takes the fourth AxisDefinition.
            SelectedAxis = TestDaysChartDefinition.AxesList.ElementAt((int)selectedAxis.AxisType);
        }
    }
}
