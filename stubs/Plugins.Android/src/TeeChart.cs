// Stand-in for Steema.TeeChart (not served here): the chart is a plain view holding the settings the app makes, and each
// series keeps the points added to it; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart.Drawing
{
    public enum BevelStyles { None = 0, Raised = 1, Lowered = 2 }
    public enum DashStyle { Solid = 0, Dash = 1, Dot = 2, DashDot = 3, Custom = 5 }

    public class Visual
    {
        public bool Visible { get; set; } = true;
    }

    public class ChartPen : Visual
    {
        public int Width { get; set; } = 1;
        public Color Color { get; set; } = Color.Black;
        public DashStyle Style { get; set; }
        public float[] DashPattern { get; set; }
    }

    public class ChartFont
    {
        public double Size { get; set; } = 10;
        public Color Color { get; set; } = Color.Black;
    }
}

namespace Steema.TeeChart
{
    public enum ScrollModes { None = 0, Horizontal = 1, Vertical = 2, Both = 3 }
    public enum ZoomDirections { None = 0, Horizontal = 1, Vertical = 2, Both = 3 }

    public class TChart : Android.Views.View
    {
        public TChart(Android.Content.Context context) : base(context) { }
        public Scroll Panning { get; } = new Scroll();
        public ChartAspect Aspect { get; } = new ChartAspect();
        public Visual Header { get; } = new Visual();
        public Visual Legend { get; } = new Visual();
        public Visual SubFooter { get; } = new Visual();
        public ChartZoom Zoom { get; } = new ChartZoom();
        public ChartPanel Panel { get; } = new ChartPanel();
        public ChartWalls Walls { get; } = new ChartWalls();
        public ChartAxes Axes { get; } = new ChartAxes();
        /// <summary>
        /// A plain list: a series added to it gets no link back to this chart, whereas TeeChart's
        /// series collection ties each series it is given to its chart.
        /// </summary>
        public List<Styles.Series> Series { get; } = new List<Styles.Series>();
    }

    public class Scroll { public ScrollModes Allow { get; set; } = ScrollModes.Both; }
    public class ChartAspect { public bool View3D { get; set; } = true; }
    public class ChartZoom { public ZoomDirections Direction { get; set; } = ZoomDirections.Both; }
    public class ChartWalls : Visual { public Visual Back { get; } = new Visual(); }
    public class Bevel { public int Width { get; set; } = 1; }

    public class ChartPanel
    {
        public double MarginTop { get; set; }
        public double MarginLeft { get; set; }
        public double MarginBottom { get; set; }
        public double MarginRight { get; set; }
        public Visual Gradient { get; } = new Visual();
        public ChartPen BorderPen { get; } = new ChartPen();
        public ChartPen Pen { get; } = new ChartPen();
        public BevelStyles BevelOuter { get; set; } = BevelStyles.Raised;
        public BevelStyles BevelInner { get; set; }
        public Bevel Bevel { get; } = new Bevel();
        public Visual Shadow { get; } = new Visual();
        public bool BackImageInside { get; set; }
        public Visual ImageBevel { get; } = new Visual();
    }

    public class ChartAxes
    {
        public Axis Bottom { get; } = new Axis();
        public Axis Left { get; } = new Axis();
        public Axis Right { get; } = new Axis();
    }

    public class AxisLabels
    {
        public int Separation { get; set; } = 10;
        public ChartFont Font { get; } = new ChartFont();
    }

    public class Axis
    {
        public bool Automatic { get; set; } = true;
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public double Increment { get; set; }
        public double MinAxisIncrement { get; set; }
        public int MinorTickCount { get; set; } = 3;
        public bool Logarithmic { get; set; }
        public AxisLabels Labels { get; } = new AxisLabels();
        public ChartPen Grid { get; } = new ChartPen();
        public ChartPen AxisPen { get; } = new ChartPen();
    }
}

namespace Steema.TeeChart.Styles
{
    public enum VerticalAxis { Left = 0, Right = 1, Both = 2 }
    public enum PointerStyles { Rectangle = 0, Circle = 1, Triangle = 2 }

    public class SeriesPointer : Visual
    {
        public int HorizSize { get; set; } = 4;
        public int VertSize { get; set; } = 4;
        public PointerStyles Style { get; set; }
    }

    public class GetPointerStyleEventArgs : EventArgs
    {
        public int ValueIndex { get; set; }
        public Color Color { get; set; }
        public PointerStyles Style { get; set; }
    }

    public delegate void GetPointerStyleEventHandler(CustomPoint series, GetPointerStyleEventArgs e);

    public class Series
    {
        /// <summary>
        /// Starts as Color.Empty and stays so until set, whereas TeeChart gives a series a colour
        /// from the chart's palette when it is added.
        /// </summary>
        public Color Color { get; set; }
        public VerticalAxis VertAxis { get; set; }
        public List<double> XValues { get; } = new List<double>();
        public List<double> YValues { get; } = new List<double>();

        public void Add(Array xValues, Array yValues)
        {
            for (var i = 0; i < Math.Min(xValues.Length, yValues.Length); i++)
            {
                XValues.Add(Convert.ToDouble(xValues.GetValue(i)));
                YValues.Add(Convert.ToDouble(yValues.GetValue(i)));
            }
        }
    }

    public class CustomPoint : Series
    {
        public ChartPen LinePen { get; } = new ChartPen();
        public SeriesPointer Pointer { get; } = new SeriesPointer();
        public event GetPointerStyleEventHandler GetPointerStyle;

        /// <summary>
        /// Nothing is drawn here, so GetPointerStyle fires only when this is called, once for the
        /// index given, whereas TeeChart raises it for each point as it paints the series.
        /// </summary>
        public GetPointerStyleEventArgs PointerStyleAt(int valueIndex)
        {
            var e = new GetPointerStyleEventArgs { ValueIndex = valueIndex, Color = Color, Style = Pointer.Style };
            GetPointerStyle?.Invoke(this, e);
            return e;
        }
    }

    public class Line : CustomPoint { }
}
