/*
 * View model that carries a left and a right axis definition together with a pair of value arrays
 * for each side. Code in the same assembly calls Refresh to raise RefreshRequired, which lets
 * listeners redraw.
 */
using System;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.UI;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Themes.Interface;

namespace Dranovex.Mobile.Application.Graphs
{
    public class GraphViewModel : MvxViewModel
    {
        AxisDefinition _rightAxis;
        /// <summary>
        /// Unlike RightAxis, assigning LeftAxis raises no property-change notification of its own.
        /// </summary>
        public AxisDefinition LeftAxis { get; set; }

        public AxisDefinition RightAxis
        {
            get => _rightAxis;
            set
            {
                _rightAxis = value;
                RaisePropertyChanged(nameof(RightAxis));
            }
        }

        public Tuple <Array, Array> LeftAxisValues { get; set; }
        public Tuple <Array, Array> RightAxisValues { get; set; }
        public event EventHandler RefreshRequired;
        internal void Refresh()
        {
            RefreshRequired?.Invoke(this, EventArgs.Empty);
        }
    }
}
