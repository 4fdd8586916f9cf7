/*
 * Wraps the TeeChart Android control in a flat, static preset, with panning, zooming, 3D, header,
 * legend, subfooter, margins, bevels, borders, walls, shadow and gradient all switched off.
 * ApplyAxisDefinition then copies the range, step and colour from an application AxisDefinition
 * onto one chart axis.
 */
using System.Diagnostics.CodeAnalysis;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Dranovex.Mobile.Application.Graphs;

namespace Dranovex.Mobile.Android.Charts
{
    [ExcludeFromCodeCoverage]
    public class MorpheusChart : TChart
    {
        public MorpheusChart(global::Android.Content.Context context) : base(context)
        {
            Panning.Allow = ScrollModes.None;
            Aspect.View3D = false;

            Header.Visible = false;
            Legend.Visible = false;

            Zoom.Direction = ZoomDirections.None;

            Legend.Visible = false;

            SubFooter.Visible = false;

            Panel.MarginTop = 0;
            Panel.MarginLeft = 0;
            Panel.MarginBottom = 0;
            Panel.MarginRight = 0;
            Panel.Gradient.Visible = false;

            Panel.BorderPen.Visible = false;
            Panel.BevelOuter = BevelStyles.None;
            Panel.BevelInner = BevelStyles.None;
            Panel.BorderPen.Width = 0;
            Panel.Bevel.Width = 0;
            Panel.Pen.Visible = false;

            Walls.Visible = false;
            Walls.Back.Visible = false;

            Panel.Shadow.Visible = false;

            Panel.BackImageInside = false;
            Panel.ImageBevel.Visible = false;
        }

        public void ApplyAxisDefinition(AxisDefinition definition, Axis axis)
        {
            axis.Minimum = definition.Minimum;
            axis.Maximum = definition.Maximum;
            axis.Increment = definition.Increment;
            // Only R, G and B are passed, so the three-argument Color.FromArgb makes the axis pen
            // fully opaque.
            axis.AxisPen.Color = System.Drawing.Color.FromArgb(definition.Color.R, definition.Color.G, definition.Color.B);
        }
    }
}
