/*
 * Shows a frequency response in five OxyPlot views: a Nichols chart of gain against phase with
 * constant-dB contour curves, and four log-frequency plots for close-loop and open-loop gain and
 * phase. The constructor builds every model, series and band annotation once and keeps them in
 * fields for reuse. Callers append samples with AddOpenPhaseData, then call UpdateData, which
 * derives the Nichols curve from the open-loop samples and adds bands, bandwidth and margin
 * markers. Clear empties the data and the frequency-view annotations before a new run. Named
 * comparison sets of series can be added, shown, hidden or removed alongside the main curves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.WindowsForms;/*需要添加OxyPlot的引用*/
using System.Numerics;   // Reference System.Numerics.dll to your project.
using System.Globalization;

namespace OSCChartUsercontrol
{
    public partial class Nichols : UserControl
    {
        /// <summary>
        /// Decibel levels of the contours drawn on the Nichols chart, processed in this array order
        /// by addNicholsConstantGrid; the first level whose drawing throws stops the loop, so later
        /// entries are then skipped. Each level becomes a linear magnitude as 10^(dB/20), e.g. 6 dB
        /// gives about 1.995 and -6 dB about 0.501.
        /// </summary>
        internal double[] NicholsConstDBgrids = new double[] { 6.0, 2.0, 4.0, 1.0, 0.5, 0.25, 0.0, -1.0, -3.0, -6.0, -12.0, -20.0 };
        /// <summary>
        /// Model of the Nichols view; it holds the contour series, their text labels, the
        /// critical-point marker and _line.
        /// </summary>
        PlotModel _plotModel;
        /// <summary>
        /// Phase axis of the Nichols model, placed at the bottom and spanning -360..0 degrees.
        /// </summary>
        LinearAxis _yAxisPhase;
        LinearAxis _yAxisGain;
        /// <summary>
        /// Carries the Nichols curve, with X as phase and Y as gain, rebuilt from the open-loop
        /// series by CreateNicholsLine.
        /// </summary>
        LineSeries _line;
        /// <summary>
        /// The four frequency-domain series share indexes: AddOpenPhaseData appends one sample to
        /// each, and CreateNicholsLine, ShowMargin and ShowBandwidth read them position by
        /// position.
        /// </summary>
        LineSeries _lineCloseGain;
        LineSeries _lineClosePhase;
        LineSeries _lineOpenGain;
        LineSeries _lineOpenPhase;

        /// <summary>
        /// Bands and lines built once in the constructor and attached or detached by the Show
        /// methods; Clear removes them from the models and UpdateData attaches them again.
        /// </summary>
        RectangleAnnotation _AnnotationCloseLow;
        RectangleAnnotation _AnnotationCloseMid;
        RectangleAnnotation _AnnotationCloseHigh;
        RectangleAnnotation _Annotation6db;
        RectangleAnnotation _Annotation10db;
        RectangleAnnotation _AnnotationMore10db;
        LineAnnotation _AnnotationAngle30;
        RectangleAnnotation _AnnotationAngleIner30;
        RectangleAnnotation _AnnotationMore30;
        LineAnnotation _annotationNeg180;
        CultureInfo _culture;

        /// <summary>
        /// Order matters: InitializeComponent must create the plot views before any model is
        /// assigned, and the contour grid is added to _plotModel before _line, so the data curve
        /// comes after the grid series in the collection and is drawn over them.
        /// </summary>
        public Nichols()
        {
            this.InitializeComponent();
            // The UI culture is captured once here and used for every localized resource lookup,
            // including those in ShowMargin.
            this._culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            // These overwrite the designer's label colours so the legend labels match the pink,
            // blue and green fills of the close-loop gain bands.
            label_low.BackColor = Color.LightPink;
            label_Mid.BackColor = Color.LightBlue;
            label_High.BackColor = Color.LightGreen;

            this._plotModel = CreateNicholsPlotModel();

            plotNichols.Model = this._plotModel;

            // Resource manager for the localized chart titles, read with the culture captured
            // above.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Nichols));
            // draw Nichols const grid
            addNicholsConstantGrid();
            //create the Nichols line series
            this._line = new LineSeries();
            this._line.Color = OxyColors.DarkGreen; //Color Setup
            // In OxyPlot's line tracker format {2} is the X value and {4} the Y value; for _line X
            // is phase, so the tooltip shows phase first.
            this._line.TrackerFormatString = "Phase(°):{2:0}\r\nGain(dB):{4:0.00}"; // For tool tips;
            _plotModel.Series.Add(this._line);

            //创建闭环增益曲线图
            string openGainTitle = resources.GetString("CloseGainChart_Title", this._culture);
            this._lineCloseGain = new LineSeries();
            this._lineCloseGain.Color = OxyColors.DarkGreen; //Color Setup
            _lineCloseGain.TrackerFormatString = "Frequency(Hz):{2:0}\r\nGain(dB):{4:0.00}"; // For tool tips
            this._lineCloseGain.Title = openGainTitle;
            // CreatePlotModel(true, ...) gives a gain axis with key "y", which the band
            // annotations below find through GetAxis("y").
            plotView_Close_Gain.Model = CreatePlotModel(true, openGainTitle);
            plotView_Close_Gain.Model.Series.Add(this._lineCloseGain);
            // Close-loop gain bands, all spanning 0..10000 Hz: pink at 6 dB and above (no
            // MaximumY, so open upward), blue between 0 and 6 dB, green at 0 dB and below.
            // BelowSeries keeps them under the curves.
            this._AnnotationCloseLow = new RectangleAnnotation()
            {
                MinimumY = 6,
                MinimumX = 0,
                MaximumX = 10000,
                Fill = OxyColors.LightPink,
                TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Right,
                YAxisKey = plotView_Close_Gain.Model.GetAxis("y").Key,
                Layer = AnnotationLayer.BelowSeries

            };
            this._AnnotationCloseMid = new RectangleAnnotation()
            {
                MaximumY = 6,
                MinimumY = 0,
                MinimumX = 0,
                MaximumX = 10000,
                Fill = OxyColors.LightBlue,
                TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Right,
                YAxisKey = plotView_Close_Gain.Model.GetAxis("y").Key,
                Layer = AnnotationLayer.BelowSeries
            };
            this._AnnotationCloseHigh = new RectangleAnnotation()
            {

                MaximumY = 0,
                MinimumX = 0,
                MaximumX = 10000,
                Fill = OxyColors.LightGreen,
                TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Right,
                YAxisKey = plotView_Close_Gain.Model.GetAxis("y").Key,
                Layer = AnnotationLayer.BelowSeries
            };
            //创建闭环相位曲线图
            string closePhaseTitle = resources.GetString("ClosePhaseChart_Title", this._culture);
            this._lineClosePhase = new LineSeries();
            this._lineClosePhase.Color = OxyColors.DarkGreen; //Color Setup
            _lineClosePhase.TrackerFormatString = "Frequency(Hz):{2:0}\r\nPhase(°):{4:0.00}"; // For tool tips
            this._lineClosePhase.Title = closePhaseTitle;
            // false selects the phase axis running from -360 to 100 degrees.
            plotView_Close_Phase.Model = CreatePlotModel(false, closePhaseTitle);
            plotView_Close_Phase.Model.Series.Add(this._lineClosePhase);

            //创建Gain曲线图
            openGainTitle = resources.GetString("OpenGainChart_Title", this._culture);
            this._lineOpenGain = new LineSeries();
            this._lineOpenGain.Color = OxyColors.DarkGreen; //Color Setup
            _lineOpenGain.TrackerFormatString = "Frequency(Hz):{2:0}\r\nGain(dB):{4:0.00}"; // For tool tips
            this._lineOpenGain.Title = openGainTitle;
            plotView_Open_Gain.Model = CreatePlotModel(true, openGainTitle);
            plotView_Open_Gain.Model.Series.Add(this._lineOpenGain);
            //创建Phase曲线图
            openGainTitle = resources.GetString("OpenPhaseChart_Title", this._culture);
            this._lineOpenPhase = new LineSeries();
            this._lineOpenPhase.Color = OxyColors.DarkGreen; //Color Setup
            _lineOpenPhase.TrackerFormatString = "Frequency(Hz):{2:0}\r\nPhase(°):{4:0.00}"; // For tool tips
            this._lineOpenPhase.Title = openGainTitle;
            plotView_Open_Phase.Model = CreatePlotModel(false, openGainTitle);
            plotView_Open_Phase.Model.Series.Add(this._lineOpenPhase);

            // Open-loop gain bands: pink between 0 and -6 dB, blue between -6 and -10 dB, green at
            // -10 dB and below; the region above 0 dB stays unfilled.
            this._Annotation6db = new RectangleAnnotation()
            {
                MaximumY = 0,
                MinimumY = -6.0,
                MinimumX = 0,
                MaximumX = 10000,
                Fill = OxyColors.LightPink,
                TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Right,
                YAxisKey = plotView_Open_Gain.Model.GetAxis("y").Key,
                Layer = AnnotationLayer.BelowSeries
            };
            this._Annotation10db = new RectangleAnnotation()
            {
                MaximumY = -6.0,
                MinimumY = -10.0,
                MinimumX = 0,
                MaximumX = 10000,
                Fill = OxyColors.LightBlue,
                TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Right,
                YAxisKey = plotView_Open_Gain.Model.GetAxis("y").Key,
                Layer = AnnotationLayer.BelowSeries,

            };
            this._AnnotationMore10db = new RectangleAnnotation()
            {
                MaximumY = -10.0,
                MinimumX = 0,
                MaximumX = 10000,
                Fill = OxyColors.LightGreen,
                TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Right,
                YAxisKey = plotView_Open_Gain.Model.GetAxis("y").Key,
                Layer = AnnotationLayer.BelowSeries,
            };

            // Open-loop phase marks: a pink horizontal line at -180 degrees, a blue band from -180
            // to -150, and a green band from -150 to 0.
            this._AnnotationAngle30 = new LineAnnotation()
            {
                Type = LineAnnotationType.Horizontal,
                Y = -180.0,
                MaximumX = 10000,
                Color = OxyColors.LightPink,
                LineStyle = LineStyle.Solid,
                YAxisKey = plotView_Open_Phase.Model.GetAxis("y").Key,
            };
            this._AnnotationAngleIner30 = new RectangleAnnotation()
            {
                MaximumY = -150.0,
                MinimumY = -180.0,
                MinimumX = 0,
                MaximumX = 10000,
                Fill = OxyColors.LightBlue,
                TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Right,
                YAxisKey = plotView_Open_Phase.Model.GetAxis("y").Key,
                Layer = AnnotationLayer.BelowSeries,
            };
            this._AnnotationMore30 = new RectangleAnnotation()
            {
                MaximumY = 0,
                MinimumY = -150,
                MinimumX = 0,
                MaximumX = 10000,
                Fill = OxyColors.LightGreen,
                TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Right,
                YAxisKey = plotView_Open_Phase.Model.GetAxis("y").Key,
                Layer = AnnotationLayer.BelowSeries,
            };
            // Dark red -180 line with a text label; ShowMargin moves its right end to the
            // frequency at GMIndex.
            this._annotationNeg180 = new LineAnnotation()
            {
                Type = LineAnnotationType.Horizontal,
                Y = -180.0,
                MaximumX = 1000,
                Color = OxyColors.DarkRed,
                Text = "-180",
                LineStyle = LineStyle.Solid,
                YAxisKey = plotView_Open_Phase.Model.GetAxis("y").Key,   
            };

            // One controller is shared by all five views. UnbindAll drops OxyPlot's default
            // bindings so only these apply: left press pans, right press resets the axes, hovering
            // tracks only actual data points, and the wheel zooms.
            PlotController controller = new PlotController();
            controller.UnbindAll();
            controller.BindMouseDown(OxyMouseButton.Left, PlotCommands.PanAt);
            controller.BindMouseDown(OxyMouseButton.Right, PlotCommands.ResetAt);
            controller.BindMouseEnter(PlotCommands.HoverPointsOnlyTrack);
            controller.BindMouseWheel(PlotCommands.ZoomWheel);
            plotNichols.Controller = controller;
            plotView_Close_Gain.Controller = controller;
            plotView_Close_Phase.Controller = controller;
            plotView_Open_Gain.Controller = controller;
            plotView_Open_Phase.Controller = controller;
        }

        /// <summary>
        /// Releases the designer components on explicit disposal, then lets the base control
        /// dispose itself and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Empties the Nichols curve and the four main frequency series and strips every annotation
        /// from the four frequency views, bands and margin markers included, so a following
        /// UpdateData starts from bare plots. Annotations on the Nichols chart (contour labels,
        /// critical point) and comparison series are kept.
        /// </summary>
        public void Clear()
        {
            this._line.Points.Clear();
            this._lineCloseGain.Points.Clear();
            this._lineClosePhase.Points.Clear();
            this._lineOpenGain.Points.Clear();
            this._lineOpenPhase.Points.Clear();
            this.plotView_Close_Gain.Model.Annotations.Clear();
            this.plotView_Close_Phase.Model.Annotations.Clear();
            this.plotView_Open_Gain.Model.Annotations.Clear();
            this.plotView_Open_Phase.Model.Annotations.Clear();
            Invalidate();
        }

        /// <summary>
        /// Requests a redraw of all five models; the false argument asks OxyPlot to redraw without
        /// its data update step.
        /// </summary>
        public void Invalidate()
        {
            this.plotView_Close_Gain.Model.InvalidatePlot(false);
            this.plotView_Close_Phase.Model.InvalidatePlot(false);
            this.plotView_Open_Gain.Model.InvalidatePlot(false);
            this.plotView_Open_Phase.Model.InvalidatePlot(false);
            this._plotModel.InvalidatePlot(false);
        }

        /// <summary>
        /// Meant to run after samples are added: builds the Nichols curve, attaches the open-gain
        /// and open-phase bands, marks bandwidth and margins, attaches the close-gain bands, then
        /// redraws. New bandwidth and margin markers are created on each call, so Clear is the way
        /// to reset them between runs.
        /// </summary>
        public void UpdateData()
        {
            CreateNicholsLine();
            Show6DbLine(true);
            ShowAngle30Line(true);
            ShowBandwidth();
            ShowMargin();
            ShowCloseLoopArea(true);
            Invalidate();
        }

        /// <summary>
        /// Builds the Nichols chart model: phase on a bottom axis fixed at -360..0 degrees and gain
        /// on the default vertical axis at -50..50 dB; the 50 dB top matches the cut-off used when
        /// plotting contour points.
        /// </summary>
        private PlotModel CreateNicholsPlotModel()
        {
            //create a plotModel
            var plotModel = new PlotModel();
            //the title of plotModel
            plotModel.Title = "Nichols";

            this._yAxisPhase = new LinearAxis
            {
                Maximum = 0,
                Minimum = -360,
                Title = "Phase(°)",
                Position = AxisPosition.Bottom
            };
            //add the phase axis
            plotModel.Axes.Add(this._yAxisPhase);

            this._yAxisGain = new LinearAxis
            {
                Maximum = 50,
                Minimum = -50,
                Title = "Gain(dB)"
            };
            //add the gain axis
            plotModel.Axes.Add(this._yAxisGain);

            return plotModel;  /*需要返回plotModel */
        }

        /// <summary>
        /// Builds a frequency-response model; bGain picks a gain axis (-100..10 dB) or a phase axis
        /// (-360..100 degrees), both keyed "y" so annotations can bind to them by key. The X axis
        /// is logarithmic from 3 Hz to 10 kHz, and AbsoluteMaximum keeps panning and zooming from
        /// going past 10 kHz.
        /// </summary>
        private PlotModel CreatePlotModel(bool bGain, string title)
        {
            //create a plotModel
            var plotModel = new PlotModel();
            //the title of plotModel
            plotModel.Title = title;
            LinearAxis yAxis = null;
            if (bGain)
            {
                yAxis = new LinearAxis
                {
                    Maximum = 10,
                    Minimum = -100,
                    Title = "Gain(dB)",
                    MajorGridlineStyle = LineStyle.Solid,
                    MinorGridlineStyle = LineStyle.Dot,
                    Position = AxisPosition.Left,
                    Key = "y",
                };
            }
            else
            {
                yAxis = new LinearAxis
                {
                    Maximum = 100,
                    Minimum = -360,
                    Title = "Phase(°)",
                    MajorGridlineStyle = LineStyle.Solid,
                    MinorGridlineStyle = LineStyle.Dot,
                    Position = AxisPosition.Left,
                    Key = "y",
                };
            }

            plotModel.Axes.Add(yAxis);

            var xAxis = new LogarithmicAxis
            {
                Maximum = 10000,
                Minimum = 3,
                AbsoluteMaximum = 10000,
                Position = AxisPosition.Bottom,
                Title = "Frequency(Hz)",
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                UseSuperExponentialFormat = true,

            };
            // Add the X and Y axes to the plot area.

            plotModel.Axes.Add(xAxis);

            //return the pm to main program   
            return plotModel;  /*需要返回plotModel */

        }

        /// <summary>
        /// Draws one contour per entry of NicholsConstDBgrids over one full turn of angle, then
        /// marks the critical point at -180 degrees, 0 dB. Any exception is swallowed and the
        /// method returns true in every case.
        /// </summary>
        private bool addNicholsConstantGrid()
        {
            try
            {
                // Sweep range in radians, -2π to 0, passed unchanged to each contour.
                double minGrid = -2 * Math.PI;
                double maxGrid = 0;
                foreach (var dbGrid in NicholsConstDBgrids)
                {
                    // A false return means that contour threw; the loop stops and the remaining
                    // levels are not drawn.
                    if (!drawOneNicholsConstantGain(dbGrid, minGrid, maxGrid))
                        break;
                }
                // draw -180deg shift, 0db point.
                var ptA = new PointAnnotation();
                ptA.X = -180;
                ptA.Y = 0;
                ptA.Shape = MarkerType.Circle;
                ptA.Stroke = OxyColors.DarkGreen;
                ptA.YAxisKey = _yAxisGain.Key;
                ptA.ToolTip = "-180 deg, 0 dB";
                ptA.FontSize = 16;
                _plotModel.Annotations.Add(ptA);
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>
        /// Adds p degrees to every point; the change sticks because each PointItem is updated in
        /// place.
        /// </summary>
        private void shiftPhaseShift(List<PointItem> pList, int p)
        {
            foreach (var pt in pList)
            {
                pt.phaseShift += p;
            }
        }
        /// <summary>
        /// Draws one contour: for each angle a of the sweep it forms res = g·e^(ja) with g =
        /// 10^(dbGrid/20), then res/(1 - res), and PointItem derives phaseShift and gainDB from g
        /// and that ratio. Returns false if anything throws, which ends the grid loop in the
        /// caller.
        /// </summary>
        private bool drawOneNicholsConstantGain(double dbGrid, double minGrid, double maxGrid)
        {
            try
            {
                // With the -2π..0 range each of the 1000 steps is 2π/1000, about 0.00628 rad.
                int ptCount = 1000;
                double d = (maxGrid - minGrid) / ptCount;

                var label = dbGrid.ToString() + "dB";

                var myLabel = label;

                var seriesGain = new LineSeries()
                {
                    Color = OxyColors.Gray,
                    LineStyle = LineStyle.Dot
                };
                // The series is added to the model first and filled afterwards; its gray dotted
                // style and dB title identify the level.
                _plotModel.Series.Add(seriesGain);
                seriesGain.Title = myLabel;

                double logGain = Math.Pow(10, dbGrid / 20);
                List<PointItem> gainPhaseS = new List<PointItem>();
                int nanCt = 0;
                for (var aA = minGrid; aA < maxGrid; aA += d)
                {
                    Complex ct = new System.Numerics.Complex(0, aA);
                    var gg = (System.Numerics.Complex)logGain;
                    var res = gg * System.Numerics.Complex.Exp(ct);
                    // For 0 dB, g = 1, so res lies on the unit circle and 1 - res nears zero at
                    // the ends of the sweep; points whose phase comes out NaN are dropped below.
                    var res2 = res / ((System.Numerics.Complex)(1) - res);
                    PointItem pI = new PointItem(logGain, res2);
                    if (!double.IsNaN(pI.phaseShift))
                        gainPhaseS.Add(pI);
                    else
                        nanCt++;
                }
                // Remove jumps of more than 120 degrees between neighbours, then shift every point
                // down one full turn toward the -360..0 phase axis.
                fixPhaseRollOver(gainPhaseS);
                shiftPhaseShift(gainPhaseS, -360);
                double aINt = 0;
                foreach (var pI in gainPhaseS)
                {
                    // Points at 50 dB or more would sit above the gain axis top and are left out
                    // of the series.
                    if (pI.gainDB < 50)
                    {
                        aINt++;
                        seriesGain.Points.Add(new OxyPlot.DataPoint(pI.phaseShift, pI.gainDB));
                    }
                    else
                        aINt += 0.1;
                }
                // The label goes on the fourth point from the end, and only when at least four
                // points were kept; e.g. with 900 points it sits at index 897.
                var ptCt = seriesGain.Points.Count() - 3;
                if (ptCt > 0)
                {
                    var ptF = seriesGain.Points[ptCt];
                    // add mark at ptF;
                    _plotModel.Annotations.Add(new OxyPlot.Annotations.TextAnnotation()
                    {
                        Text = myLabel,
                        TextPosition = ptF,
                        Stroke = OxyColors.Gray,
                        FontSize = 12
                    });
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes wrap-around jumps between neighbours. First pass: where a step rises by more
        /// than 120 degrees, that point and all after it drop by 360, e.g. -170 followed by 175
        /// becomes -170, -185. The second pass mirrors this for falls below -120, adding 360. Each
        /// correction shifts the whole tail, so later comparisons see values already corrected.
        /// </summary>
        private void fixPhaseRollOver(List<PointItem> myPtList)
        {
            for (int l = 1; l < myPtList.Count; l++)
            {
                if (myPtList[l].phaseShift - myPtList[l - 1].phaseShift > 120)
                {
                    for (int m = l; m < myPtList.Count; m++) myPtList[m].phaseShift -= 360;
                }
            }
            for (int n = 1; n < myPtList.Count; n++)
            {
                if (myPtList[n].phaseShift - myPtList[n - 1].phaseShift < -120)
                {
                    for (int p = n; p < myPtList.Count; p++) myPtList[p].phaseShift += 360;
                }
            }
        }

        /// <summary>
        /// Appends one sample at the given frequency to all four main series, keeping their indexes
        /// aligned; nothing is redrawn until UpdateData or Invalidate. Note the argument order:
        /// close phase before close gain, then open phase before open gain.
        /// </summary>
        public void AddOpenPhaseData(float frequence, float phaseClose, float gainClose, float phaseOpen, float gainOpen)
        {
            _lineCloseGain.Points.Add(new OxyPlot.DataPoint(frequence, gainClose));
            _lineClosePhase.Points.Add(new OxyPlot.DataPoint(frequence, phaseClose));
            _lineOpenGain.Points.Add(new OxyPlot.DataPoint(frequence, gainOpen));
            _lineOpenPhase.Points.Add(new OxyPlot.DataPoint(frequence, phaseOpen));
        }

        /// <summary>
        /// Rebuilds the Nichols curve from paired open-loop samples: point i takes open phase i as
        /// X and open gain i as Y. The open-phase series must hold at least as many points as
        /// open-gain, or the indexing throws.
        /// </summary>
        public void CreateNicholsLine()
        {
            this._line.Points.Clear();

            int count = this._lineOpenGain.Points.Count;
            for (int i = 0; i < count; i++)
            {
                double gain = this._lineOpenGain.Points[i].Y;
                double phase = this._lineOpenPhase.Points[i].Y;
                this._line.Points.Add(new OxyPlot.DataPoint(phase, gain));
            }
            _plotModel.InvalidatePlot(false);
        }
        /// <param name="show"></param>
        public void Show6DbLine(bool show)
        {
            // true attaches the three open-gain bands to the open-gain view, false detaches them.
            if (show)
            {
                this.plotView_Open_Gain.Model.Annotations.Add(this._Annotation6db);
                this.plotView_Open_Gain.Model.Annotations.Add(this._Annotation10db);
                this.plotView_Open_Gain.Model.Annotations.Add(this._AnnotationMore10db);
                
            }
            else
            {
                this.plotView_Open_Gain.Model.Annotations.Remove(this._Annotation6db);
                this.plotView_Open_Gain.Model.Annotations.Remove(this._Annotation10db);
                this.plotView_Open_Gain.Model.Annotations.Remove(this._AnnotationMore10db);
            }
        }

        /// <summary>
        /// Same pattern for the close-loop gain view: true attaches the green, blue and pink bands,
        /// false detaches them.
        /// </summary>
        public void ShowCloseLoopArea(bool show)
        {
            if (show)
            {
                this.plotView_Close_Gain.Model.Annotations.Add(this._AnnotationCloseHigh);
                this.plotView_Close_Gain.Model.Annotations.Add(this._AnnotationCloseMid);
                this.plotView_Close_Gain.Model.Annotations.Add(this._AnnotationCloseLow);
            }
            else
            {
                this.plotView_Close_Gain.Model.Annotations.Remove(this._AnnotationCloseHigh);
                this.plotView_Close_Gain.Model.Annotations.Remove(this._AnnotationCloseMid);
                this.plotView_Close_Gain.Model.Annotations.Remove(this._AnnotationCloseLow);
            }
        }
        /// <param name="show"></param>
        public void ShowAngle30Line(bool show)
        {
            // true attaches the -180 line and the two phase bands to the open-phase view, false
            // detaches them.
            if (show)
            {
                this.plotView_Open_Phase.Model.Annotations.Add(this._AnnotationAngle30);
                this.plotView_Open_Phase.Model.Annotations.Add(this._AnnotationAngleIner30);
                this.plotView_Open_Phase.Model.Annotations.Add(this._AnnotationMore30);
            }
            else
            {
                this.plotView_Open_Phase.Model.Annotations.Remove(this._AnnotationAngle30);
                this.plotView_Open_Phase.Model.Annotations.Remove(this._AnnotationAngleIner30);
                this.plotView_Open_Phase.Model.Annotations.Remove(this._AnnotationMore30);
            }
        }

        /// <summary>
        /// Marks the gain-crossover frequency and both margins on the open-loop views, using
        /// indexes found in the open gain series and reusing them on the phase series, which relies
        /// on the aligned indexes.
        /// </summary>
        public void ShowMargin()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Nichols));
            //显示PM和GM
            var count = this._lineOpenGain.Points.Count;
            // GMIndex ends as the first sample whose open-loop gain is below 0 dB; if none is
            // found it stays 0, and the first sample is marked instead.
            var GMIndex = 0;
            for (int i = 0; i < count; i++)
            {
                double gain = this._lineOpenGain.Points[i].Y;
                if (gain < 0)
                {
                    GMIndex = i;
                    break;
                }
            }
            var count2 = this._lineOpenPhase.Points.Count;
            var PMIndex = 0;

            // PMIndex is the first sample at or after GMIndex whose open-loop phase is below -180
            // degrees; it also falls back to 0 when none is found.
            for (int i = GMIndex; i < count2; i++)
            {
                double phase = this._lineOpenPhase.Points[i].Y;
                if (phase < -180)
                {
                    PMIndex = i;
                    break;
                }
            }
            var throughFrequence = resources.GetString("ThroughFrequence", this._culture);
            // Skipped only when the open-gain series is empty, since GMIndex is otherwise in
            // range. The frequency is rounded with Convert.ToInt32, which rounds halves to even,
            // e.g. 152.5 Hz shows as 152.
            if (GMIndex < count)
            {
                var putpoint = this._lineOpenGain.Points[GMIndex];
                plotView_Open_Gain.Model.Annotations.Add(new PointAnnotation
                {
                    X = putpoint.X,
                    Y = putpoint.Y,
                    Shape = MarkerType.Circle,
                    Stroke = OxyColors.DarkRed,
                    StrokeThickness = 3.0,
                    YAxisKey = plotView_Open_Gain.Model.DefaultYAxis.Key,
                    TextVerticalAlignment = OxyPlot.VerticalAlignment.Top,
                    TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Right,
                    Text = throughFrequence + Convert.ToInt32(putpoint.X).ToString() + "Hz",
                });

            }

            var phaseMargin = resources.GetString("PhaseMargin", this._culture);
            if (GMIndex < count2)
            {
                var putpoint = this._lineOpenPhase.Points[GMIndex];
                // Phase margin is the distance above -180 at GMIndex: a phase of -135 gives 45°,
                // and -200 gives -20°.
                int ddt = Convert.ToInt32(putpoint.Y - -180);
                plotView_Open_Phase.Model.Annotations.Add(new PointAnnotation
                {
                    X = putpoint.X,
                    Y = putpoint.Y,
                    Shape = MarkerType.Circle,
                    Stroke = OxyColors.DarkRed,
                    StrokeThickness = 3.0,
                    YAxisKey = plotView_Open_Phase.Model.GetAxis("y").Key,
                    TextVerticalAlignment = OxyPlot.VerticalAlignment.Bottom,
                    Text = phaseMargin + ddt.ToString("") + "°",
                });
                DataPoint ptF = this._lineOpenGain.Points[GMIndex];
                DataPoint ptN = new DataPoint(putpoint.X, ptF.Y);
                // Moves the right end of the -180 line to the frequency at GMIndex.
                _annotationNeg180.MaximumX = putpoint.X;
                
            }

            var gainMargin = resources.GetString("GainMargin", this._culture);
            // Gain margin is the magnitude of the open-loop gain at PMIndex, rounded to whole dB:
            // -12.4 dB is labelled 12dB.
            if (PMIndex < count)
            {
                var putpoint = this._lineOpenGain.Points[PMIndex];
                plotView_Open_Gain.Model.Annotations.Add(new PointAnnotation
                {
                    X = putpoint.X,
                    Y = putpoint.Y,
                    Shape = MarkerType.Circle,
                    Stroke = OxyColors.DarkRed,
                    StrokeThickness = 3.0,
                    YAxisKey = plotView_Open_Gain.Model.GetAxis("y").Key,
                    TextVerticalAlignment = OxyPlot.VerticalAlignment.Bottom,
                    TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Left,
                    Text = gainMargin + Convert.ToInt32(Math.Abs(putpoint.Y)).ToString() + "dB",
                });
                DataPoint ptF = this._lineOpenPhase.Points[PMIndex];
                DataPoint ptN = new DataPoint(ptF.X, putpoint.Y);
            }
        }

        /// <summary>
        /// Adds two markers. The first scans close-loop gain from the last sample backwards and
        /// marks the highest-index sample whose gain is at least -3 dB; e.g. gains 0, -1, -2.5, -4
        /// mark index 2. The second marks the first close-loop phase sample below -90 degrees. Both
        /// are labelled BW with the frequency rounded to whole Hz, and nothing is marked when no
        /// sample qualifies.
        /// </summary>
        public void ShowBandwidth()
        {
            //点的总数
            var count = this._lineCloseGain.Points.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                double gain = this._lineCloseGain.Points[i].Y;
                if (gain >= -3)
                {
                    int Bwf = Convert.ToInt32(this._lineCloseGain.Points[i].X);
                    plotView_Close_Gain.Model.Annotations.Add(new PointAnnotation
                    {
                        X = this._lineCloseGain.Points[i].X,
                        Y = this._lineCloseGain.Points[i].Y,
                        Shape = MarkerType.Circle,
                        Stroke = OxyColors.DarkRed,
                        StrokeThickness = 3.0,
                        YAxisKey = this._yAxisGain.Key,
                        TextVerticalAlignment = OxyPlot.VerticalAlignment.Top,
                        TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Center,
                        Text = "BW:" + Math.Abs(Bwf).ToString() + "Hz",
                    });
                    break;
                }
            }

            // This loop is bounded by the close-gain count, so the close-phase series must hold at
            // least as many points.
            for (int i = 0; i < count; i++)
            {
                double gain = this._lineClosePhase.Points[i].Y;
                if (gain < -90)
                {
                    int Bwf = Convert.ToInt32(this._lineClosePhase.Points[i].X);
                    plotView_Close_Phase.Model.Annotations.Add(new PointAnnotation
                    {
                        X = this._lineClosePhase.Points[i].X,
                        Y = this._lineClosePhase.Points[i].Y,
                        Shape = MarkerType.Circle,
                        Stroke = OxyColors.DarkRed,
                        StrokeThickness = 3.0,
                        YAxisKey = this._yAxisPhase.Key,
                        TextVerticalAlignment = OxyPlot.VerticalAlignment.Bottom,
                        TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Center,
                        Text = "BW:" + Bwf.ToString() + "Hz",
                    });
                    break;
                }
            }
        }

        /// <summary>
        /// Adds a named comparison set: four series in the given colour, titled name plus a suffix,
        /// filled from the first length entries of the arrays with freq as the shared X. Every
        /// array must hold at least length items. The set starts hidden;
        /// ShowCompareNicholsLine(name, true) shows it and RemoveNicholsLine(name) deletes it,
        /// while Clear leaves it in place.
        /// </summary>
        public void CreateCompareLine(string name, byte R, byte G, byte B, double[] gain, double[] phase, double[] freq, double[] gainOPen, double[] phaseOpen, int length)
        {
            var lineCloseGain = new LineSeries();
            lineCloseGain.Color = OxyColor.FromRgb(R, G, B); //Color Setup
            lineCloseGain.Title = name + "_gain_Close";
            lineCloseGain.TrackerFormatString = "Frequency(Hz):{2:0}\r\nGain(dB):{4:0.00}"; // For tool tips
            plotView_Close_Gain.Model.Series.Add(lineCloseGain);
            var lineClosePhase = new LineSeries();
            lineClosePhase.Color = OxyColor.FromRgb(R, G, B); //Color Setup
            lineClosePhase.Title = name + "_phase_Close";
            lineClosePhase.TrackerFormatString = "Frequency(Hz):{2:0}\r\nPhase(°):{4:0.00}"; // For tool tips
            plotView_Close_Phase.Model.Series.Add(lineClosePhase);
            var lineOpenGain = new LineSeries();
            lineOpenGain.Color = OxyColor.FromRgb(R, G, B); //Color Setup
            lineOpenGain.Title = name + "_gain_Open";
            lineOpenGain.TrackerFormatString = "Frequency(Hz):{2:0}\r\nGain(dB):{4:0.00}"; // For tool tips
            plotView_Open_Gain.Model.Series.Add(lineOpenGain);
            var lineOpenPhase = new LineSeries();
            lineOpenPhase.Color = OxyColor.FromRgb(R, G, B); //Color Setup
            lineOpenPhase.Title = name + "_phase_Open";
            lineOpenPhase.TrackerFormatString = "Frequency(Hz):{2:0}\r\nPhase(°):{4:0.00}"; // For tool tips
            plotView_Open_Phase.Model.Series.Add(lineOpenPhase);

            for (int i = 0; i < length; i++)
            {
                double x = freq[i];
                double y = gain[i];
                double y2 = phase[i];
                lineCloseGain.Points.Add(new OxyPlot.DataPoint(x, y));
                lineClosePhase.Points.Add(new OxyPlot.DataPoint(x, y2));
                y = gainOPen[i];
                y2 = phaseOpen[i];
                lineOpenGain.Points.Add(new OxyPlot.DataPoint(x, y));
                lineOpenPhase.Points.Add(new OxyPlot.DataPoint(x, y2));
            }
            ShowCompareNicholsLine(name, false);
        }

        /// <summary>
        /// Sets visibility on every series in the four frequency views whose title contains name,
        /// redrawing each view. Matching is by substring, so "A" also matches a set named "AB" and
        /// any main series whose title contains it; untitled series are skipped and the Nichols
        /// chart is not searched.
        /// </summary>
        public void ShowCompareNicholsLine(string name, bool show)
        {
            List<Series> compareSeries = plotView_Close_Gain.Model.Series.ToList().FindAll(t => t.Title != null && t.Title.Contains(name));
            foreach (var obj in compareSeries)
            {
                obj.IsVisible = show;
            }
            plotView_Close_Gain.InvalidatePlot(false);
            compareSeries = plotView_Close_Phase.Model.Series.ToList().FindAll(t => t.Title != null && t.Title.Contains(name));
            foreach (var obj in compareSeries)
            {
                obj.IsVisible = show;
            }
            plotView_Close_Phase.InvalidatePlot(false);
            compareSeries = plotView_Open_Gain.Model.Series.ToList().FindAll(t => t.Title != null && t.Title.Contains(name));
            foreach (var obj in compareSeries)
            {
                obj.IsVisible = show;
            }
            plotView_Open_Gain.InvalidatePlot(false);
            compareSeries = plotView_Open_Phase.Model.Series.ToList().FindAll(t => t.Title != null && t.Title.Contains(name));
            foreach (var obj in compareSeries)
            {
                obj.IsVisible = show;
            }
            plotView_Open_Phase.InvalidatePlot(false);
        }

        /// <summary>
        /// Removes series by the same substring rule as ShowCompareNicholsLine. Iterating a ToList
        /// snapshot lets Remove run inside the loop without changing the collection being
        /// enumerated.
        /// </summary>
        public void RemoveNicholsLine(string name)
        {
            List<Series> compareSeries = plotView_Close_Gain.Model.Series.ToList().FindAll(t => t.Title != null && t.Title.Contains(name));
            foreach (var obj in compareSeries)
            {
                plotView_Close_Gain.Model.Series.Remove(obj);
            }
            plotView_Close_Gain.InvalidatePlot(false);
            compareSeries = plotView_Close_Phase.Model.Series.ToList().FindAll(t => t.Title != null && t.Title.Contains(name));
            foreach (var obj in compareSeries)
            {
                plotView_Close_Phase.Model.Series.Remove(obj);
            }
            plotView_Close_Phase.InvalidatePlot(false);
            compareSeries = plotView_Open_Gain.Model.Series.ToList().FindAll(t => t.Title != null && t.Title.Contains(name));
            foreach (var obj in compareSeries)
            {
                plotView_Open_Gain.Model.Series.Remove(obj);
            }
            plotView_Open_Gain.InvalidatePlot(false);
            compareSeries = plotView_Open_Phase.Model.Series.ToList().FindAll(t => t.Title != null && t.Title.Contains(name));
            foreach (var obj in compareSeries)
            {
                plotView_Open_Phase.Model.Series.Remove(obj);
            }
            plotView_Open_Phase.InvalidatePlot(false);
        }

        /// <summary>
        /// Draws two arrows on the Nichols chart from the critical point (-180°, 0 dB). The phase
        /// arrow is labelled ptPM.X + 180 with no decimals, e.g. X = -140 gives 40; the gain arrow
        /// is labelled ptGM.Y, e.g. -7.6 gives -8. Both labels use the current culture's number
        /// format.
        /// </summary>
        public void AddPGMAnnotations(OxyPlot.DataPoint ptGM, OxyPlot.DataPoint ptPM)
        {
            //定义相位裕度
            ArrowAnnotation arrowannotation31 = new ArrowAnnotation
            {
                StartPoint = new DataPoint(-180, 0),
                EndPoint = ptPM,
                Text = (ptPM.X - (-180)).ToString("f0"),
                TextColor = OxyColors.Blue,
                Color = OxyColors.Blue,
                TextPosition = ptPM,
            };
            // These arrows live on _plotModel, whose annotations Clear leaves in place.
            this._plotModel.Annotations.Add(arrowannotation31);
            //定义增益裕度
            ArrowAnnotation arrowannotation32 = new ArrowAnnotation
            {
                StartPoint = new DataPoint(-180, 0),
                EndPoint = ptGM,
                Text = ptGM.Y.ToString("f0"),
                TextColor = OxyColors.HotPink,
                Color = OxyColors.HotPink,
                TextPosition = ptGM,
            };
            this._plotModel.Annotations.Add(arrowannotation32);
        }
    }
}
