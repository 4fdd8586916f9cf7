/*
 * Represents one entry in the axis picker: it wraps an axis value, tracks whether it is
 * highlighted, and forwards taps to the parent's SelectAxisCommand, which decides the new
 * selection.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Graphs;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class CowTestDaysAxisItemViewModel : MvxViewModel
    {
        private bool _selected;
        public CowTestDaysAxisItemViewModel(TestDaysChartDefinition.Axis axisType)
        {
            AxisType = axisType;
            // The axis whose enum value is 0 cannot be picked, and its SelectCommand does nothing.
            CanSelect = AxisType != 0;
            SelectCommand = new MvxCommand(SelectCommandExecute);
        }

        public TestDaysChartDefinition.Axis AxisType { get; }
        public string AxisName => AxisType.ToDescriptiveName();
        public bool Selected
        {
            // Milk always reads as selected, whatever _selected holds.
            get => _selected || AxisType == TestDaysChartDefinition.Axis.Milk;
            set
            {
                // Compares the stored flag rather than the getter, so no change event is raised
                // when the flag is unchanged.
                if (_selected == value)
                {
                    return;
                }

                _selected = value;
                RaisePropertyChanged(nameof(Selected));
            }
        }
        public bool CanSelect { get; }
        public IMvxCommand SelectCommand { get; }
        public IMvxCommand<CowTestDaysAxisItemViewModel> SelectAxisCommand { get; set; }

        private void SelectCommandExecute()
        {
            if (!CanSelect)
            {
                return;
            }

            SelectAxisCommand?.Execute(this);
        }
    }
}
