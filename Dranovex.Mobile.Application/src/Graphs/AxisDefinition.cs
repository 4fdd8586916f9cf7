/*
 * Holds one chart axis's settings: its identifier, name, label, colour, and numeric range with the
 * step between ticks.
 */
using MvvmCross.UI;

namespace Dranovex.Mobile.Application.Graphs
{
    public class AxisDefinition
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public MvxColor Color { get; set; }
        public double Maximum { get; set; }
        public double Minimum { get; set; }
        public double Increment { get; set; }
    }
}
