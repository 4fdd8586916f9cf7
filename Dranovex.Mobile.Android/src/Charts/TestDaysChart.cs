/*
 * Line chart whose bottom axis is fixed to the whole numbers 1 through 14; the constructor gives
 * all three axes dashed, faint grey grids and size-12 labels, and each AddLine call adds one thick
 * line series against the given vertical axis with white circular pointers.
 */
using Android.Content;
using System;
using System.Drawing;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
namespace Dranovex.Mobile.Android.Charts
{
    public class TestDaysChart : MorpheusChart
    {
        public TestDaysChart(Context context) : base(context)
        {
            // Automatic is off, so the range 1 to 14 with a step of 1 stays fixed whatever data is
            // added.
            Axes.Bottom.Automatic = false;
            Axes.Bottom.Minimum = 1;
            Axes.Bottom.Maximum = 14;
            Axes.Bottom.Increment = 1;
            Axes.Bottom.MinAxisIncrement = 1;
            Axes.Bottom.MinorTickCount = 0;
            Axes.Bottom.Logarithmic = false;
            Axes.Bottom.Labels.Separation = 0;
            Axes.Bottom.Grid.Style = DashStyle.Dash;
            Axes.Bottom.Grid.DashPattern = new float[] { 3, 3 };
            Axes.Bottom.AxisPen.Width = 1;
            Axes.Bottom.Grid.Width = 1;
            // Alpha 75 of 255 keeps the grid faint behind the series.
            Axes.Bottom.Grid.Color = System.Drawing.Color.FromArgb(75, 151, 151, 151);
            Axes.Bottom.Labels.Font.Size = 12;
            Axes.Bottom.Labels.Font.Color = System.Drawing.Color.DarkSlateGray;
            // Automatic is off for both vertical axes, but their minimum and maximum are not set
            // in this constructor.
            Axes.Left.Automatic = Axes.Right.Automatic = false;
            Axes.Left.MinorTickCount = Axes.Right.MinorTickCount = 0;
            Axes.Left.Labels.Separation = Axes.Right.Labels.Separation = 0;
            Axes.Left.Grid.Style = Axes.Right.Grid.Style = DashStyle.Dash;
            Axes.Left.Grid.DashPattern = Axes.Right.Grid.DashPattern = new float[] { 3, 3 };
            Axes.Left.Grid.Width = Axes.Right.Grid.Width = 1;
            Axes.Left.AxisPen.Width = Axes.Right.AxisPen.Width = 1;
            Axes.Left.Grid.Color = Axes.Right.Grid.Color = System.Drawing.Color.FromArgb(75, 151, 151, 151);
            Axes.Left.Labels.Font.Size = 12;
            Axes.Left.Labels.Font.Color = System.Drawing.Color.DarkSlateGray;
            Axes.Right.Labels.Font.Size = 12;
            Axes.Right.Labels.Font.Color = System.Drawing.Color.DarkSlateGray;
        }
        /// <summary>
        /// xValues and yValues are passed together to line.Add, so they pair up by index;
        /// showPointer only shows or hides the 15 by 15 markers.
        /// </summary>
        public void AddLine(Color color, VerticalAxis axis, Array xValues, Array yValues, bool showPointer = true)
        {
            Line line = new Line()
            {
                Color = color,
                LinePen =
                {
                    Width=8
                },
                VertAxis =  axis,
                Pointer =
                {
                    Visible = showPointer,
                    HorizSize = 15,
                    VertSize = 15
                }
            };
            // The handler sets the pointer colour and shape, so every marker is a white circle
            // whatever the line colour.
            line.GetPointerStyle += GetPointerStyleHandler;
            line.Add(xValues, yValues);
            Series.Add(line);
        }

        private void GetPointerStyleHandler(CustomPoint series, GetPointerStyleEventArgs e)
        {
            e.Color = Color.White;
            e.Style = Steema.TeeChart.Styles.PointerStyles.Circle;
        }
    }
}
