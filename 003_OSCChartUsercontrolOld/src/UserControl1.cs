/*
 * Draws a frequency-response chart with a phase curve in the lower panel and a gain curve in the
 * upper panel, both on one logarithmic frequency axis. Callers set axis ranges and append gain and
 * phase points. They then call the analysis methods (ShowMargin, ShowBandwidth,
 * ShowGainMaxLimitLabel), which scan the two main series by index and pin labelled point
 * annotations on the shared model. The Show* methods add or remove band overlays. Adding points,
 * toggling overlays or markers, running an analysis and CreateGainLine do not redraw, so callers
 * follow them with InvalidatePlot. The UI language is read from a settings file before the
 * designer resources are applied.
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
using OxyPlot.Series;
using OxyPlot.Axes;
using OxyPlot.Annotations;
using System.Threading;
using System.Globalization;

namespace OSCChartUsercontrolOld
{
    public partial class UserControl1 : UserControl
    {
        /// <summary>
        /// These are the main phase and gain curves. Every analysis method reads only these two and
        /// pairs their points by index, so both should hold the same frequencies in the same order.
        /// </summary>
        private LineSeries _linePahse = null;
        private LineSeries _lineGain = null;
        private PlotModel _plotModel = null;
        private LinearAxis _yAxisPhase = null;
        private LinearAxis _yAxisGain = null;
        private LogarithmicAxis _xAxis = null;
        private RectangleAnnotation _Annotation6db = null;
        private RectangleAnnotation _Annotation10db = null;
        private RectangleAnnotation _AnnotationMore10db = null;
        /// <summary>
        /// Holds the UI culture captured at the end of the constructor, after LoadLanguage has set
        /// it. ShowMargin looks up its localized label prefixes with it.
        /// </summary>
        private CultureInfo _culture=null;

        private LineAnnotation _AnnotationAngle30 = null;
        private RectangleAnnotation _AnnotationAngleIner30 = null;
        private RectangleAnnotation _AnnotationMore30 = null;

        private RectangleAnnotation _AnnotationCloseLow = null;
        private RectangleAnnotation _AnnotationCloseMid = null;
        private RectangleAnnotation _AnnotationCloseHigh = null;

        /// <summary>
        /// Frequencies of the two highest gain peaks, rounded to whole Hz. They stay 0 until
        /// ShowGainMaxLimitLabel runs CalcLimitValue.
        /// </summary>
        private int _firstResonateFrequnce = 0;
        private int _secondResonateFrequnce = 0;

        /// <summary>
        /// -1 is the value these widths start with, and ResetResonateWidth sets them back to it.
        /// </summary>
        private double _firstResonateWidth=-1;
        private double _secondResonateWidth=-1;

        private LineAnnotation _annotationNeg180=null;
        private TextAnnotation _gainBandwidthAnnotation = null;//this is show gian bandwidth -3db
        private TextAnnotation _phaseBandwidthAnnotation = null;//this is show phase bandwidth -90db

        private TextAnnotation _annotationResult = null;

        public UserControl1()
        {
            // Runs before InitializeComponent because ApplyResources in the designer code uses the
            // thread's current UI culture, so the localized texts and layout come from the
            // language chosen here.
            LoadLanguage();

            InitializeComponent();
            _plotModel = CreatePlotModel();
            plotView1.Model = _plotModel;

            // UnbindAll drops OxyPlot's default gestures, so only the four bindings below act:
            // left press pans, right press resets the axes, hovering shows the tracker on data
            // points, and the wheel zooms.
            PlotController controller = new PlotController();
            controller.UnbindAll();

            controller.BindMouseDown(OxyMouseButton.Left, PlotCommands.PanAt);
            controller.BindMouseDown(OxyMouseButton.Right, PlotCommands.ResetAt);
            controller.BindMouseEnter(PlotCommands.HoverPointsOnlyTrack);
            controller.BindMouseWheel(PlotCommands.ZoomWheel);

            plotView1.Controller = controller;

            // These colours replace the designer colours so the three labels match the fills of
            // the band rectangles.
            label_low.BackColor = Color.LightPink;
            label_Mid.BackColor = Color.LightBlue;
            label_High.BackColor = Color.LightGreen;

            _culture = Thread.CurrentThread.CurrentUICulture; 
        }
        public void InvalidatePlot()
        {
            // ResetAllAxes discards any pan or zoom and returns each axis to its Minimum and
            // Maximum. Passing false redraws without asking series to refresh their data.
            _plotModel.ResetAllAxes();
            _plotModel.InvalidatePlot(false);
        }

        private PlotModel CreatePlotModel()
        {
            // Builds the two stacked vertical axes, the log frequency axis, the two main series
            // and all overlay annotations. Only the axes and series are added to the model here;
            // the overlays wait for the Show* toggles.
            PlotModel myModel = new PlotModel();

            // Positions are fractions of the plot height measured from the bottom, so phase fills
            // 5%–45% and gain fills 50%–95%, with a gap between the panels. The Key ties series
            // and annotations to this axis.
            _yAxisPhase = new LinearAxis
             {
                 StartPosition = 0.05,
                 EndPosition=0.45,
                 Maximum = 180,
                 Minimum = -360,
                 Title = "Phase(°)",
                 MajorGridlineStyle = LineStyle.Solid,
                 MinorGridlineStyle = LineStyle.Dot,
                 Key = "y1"
            };
             myModel.Axes.Add(_yAxisPhase);

             _yAxisGain = new LinearAxis
             {
                 EndPosition = 0.95,
                 Maximum = 10,
                 Minimum = -100,
                 StartPosition = 0.5,
                 Title = "Gain(dB)",
                 MajorGridlineStyle = LineStyle.Solid,
                 MinorGridlineStyle = LineStyle.Dot,
                 Key = "y2"
             };
             myModel.Axes.Add(_yAxisGain);

             // AbsoluteMaximum stops panning or zooming past 10 kHz, while the 3 Hz lower bound is
             // only the initial view.
             _xAxis = new LogarithmicAxis
             {
                 Maximum = 10000,
                 Minimum = 3,
                 AbsoluteMaximum = 10000, 
                 Position=AxisPosition.Bottom,
                 Title = "Frequency(Hz)",
                 MajorGridlineStyle = LineStyle.Solid,
                 MinorGridlineStyle = LineStyle.Dot,
                 UseSuperExponentialFormat=true
             };
             myModel.Axes.Add(_xAxis);

             // In the tracker text, {2} is the point's X and {4} is its Y, so hovering shows
             // frequency as a whole number and phase to two decimals.
             _linePahse = new LineSeries
             {
                 Color = OxyColors.DarkGreen,
                 YAxisKey=_yAxisPhase.Key,
                 TrackerFormatString = "Frequency(Hz):{2:0}\r\nPhase(°):{4:0.00}"
             };
             myModel.Series.Add(_linePahse);

             // Uses the same colour as the phase curve; only the axis key and tracker text differ.
             _lineGain = new LineSeries
             {
                 Color = OxyColors.DarkGreen,
                 YAxisKey = _yAxisGain.Key,
                 TrackerFormatString = "Frequency(Hz):{2:0}\r\nGain(dB):{4:0.00}",
             };
             myModel.Series.Add(_lineGain);



             // These are gain bands drawn under the curves: pink from 6 dB upward, blue from 0 to
             // 6 dB and green below 0 dB. A bound left unset lets the rectangle reach that edge of
             // the axis. ShowCloseLoopArea adds or removes all three.
             _AnnotationCloseLow = new RectangleAnnotation() { MinimumY = 6, MinimumX=0, MaximumX=10000, Fill = OxyColors.LightPink, TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Right, YAxisKey = _yAxisGain.Key, Layer = AnnotationLayer.BelowSeries };
             _AnnotationCloseMid = new RectangleAnnotation() { MaximumY = 6, MinimumY = 0, MinimumX = 0, MaximumX = 10000, Fill = OxyColors.LightBlue, TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Right, YAxisKey = _yAxisGain.Key, Layer = AnnotationLayer.BelowSeries };
             _AnnotationCloseHigh = new RectangleAnnotation() { MaximumY =0,  MinimumX = 0, MaximumX = 10000, Fill = OxyColors.LightGreen, TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Right, YAxisKey = _yAxisGain.Key, Layer = AnnotationLayer.BelowSeries };
             
             // This second gain band set is toggled by Show6DbLine: pink from 0 down to -6 dB,
             // blue from -6 to -10 dB and green below -10 dB.
             _Annotation6db = new RectangleAnnotation() { MaximumY = 0, MinimumY = -6, MinimumX = 0, MaximumX = 10000, Fill = OxyColors.LightPink, TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Right, YAxisKey = _yAxisGain.Key, Layer = AnnotationLayer.BelowSeries };
             _Annotation10db = new RectangleAnnotation() { MaximumY = -6, MinimumY = -10, MinimumX = 0, MaximumX = 10000, Fill = OxyColors.LightBlue, TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Right, YAxisKey = _yAxisGain.Key, Layer = AnnotationLayer.BelowSeries };
             _AnnotationMore10db = new RectangleAnnotation() { MaximumY = -10, MinimumX = 0, MaximumX = 10000, Fill = OxyColors.LightGreen, TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Right, YAxisKey = _yAxisGain.Key, Layer = AnnotationLayer.BelowSeries };

             // A horizontal line at -180°. The two bands mark -180 to -150° in blue and -150 to 0°
             // in green.
             _AnnotationAngle30 = new LineAnnotation() { Type = LineAnnotationType.Horizontal, Y = -180, MaximumX=10000, Color = OxyColors.LightPink, LineStyle = LineStyle.Solid, YAxisKey = _yAxisPhase.Key };
             _AnnotationAngleIner30 = new RectangleAnnotation() { MaximumY = -150, MinimumY = -180, MinimumX = 0, MaximumX = 10000, Fill = OxyColors.LightBlue, TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Right, YAxisKey = _yAxisPhase.Key, Layer = AnnotationLayer.BelowSeries };
             _AnnotationMore30 = new RectangleAnnotation() { MaximumY = 0, MinimumY = -150, MinimumX = 0, MaximumX = 10000, Fill = OxyColors.LightGreen, TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Right, YAxisKey = _yAxisPhase.Key, Layer = AnnotationLayer.BelowSeries };

             // Kept in a field so ShowMargin can move its right end to the gain-crossover
             // frequency.
             _annotationNeg180 = new LineAnnotation() { Type = LineAnnotationType.LinearEquation, Y = -180, MaximumX = 1000, Color = OxyColors.DarkRed, Text = "-180", LineStyle = LineStyle.Solid, YAxisKey = _yAxisPhase.Key };

             _annotationResult = new TextAnnotation() { StrokeThickness = 3, YAxisKey = _yAxisGain.Key ,TextVerticalAlignment= VerticalAlignment.Top};
             return myModel;
        }

        private void _axis_AxisChanged(object sender, AxisChangedEventArgs e)
        {

        }
        /// <summary>
        /// Changes only the axis bounds. They show after the next InvalidatePlot, whose
        /// ResetAllAxes also snaps the view to them.
        /// </summary>
        public void SetPhaseScope(float fMin, float fMax)
        {
            _yAxisPhase.Minimum = fMin;
            _yAxisPhase.Maximum = fMax;
        }

        public void SetGainScope(float fMin, float fMax)
        {
            _yAxisGain.Minimum = fMin;
            _yAxisGain.Maximum = fMax;
        }

        /// <summary>
        /// Appends without sorting or redrawing. The analysis methods walk the points by index, so
        /// add them in rising frequency and add phase and gain for the same frequencies in step.
        /// </summary>
        public void AddPhaseData(float frequence, float phase)
        {
            _linePahse.Points.Add(new DataPoint(frequence, phase));
        }
        public void AddGainData(float frequence, float gain)
        {
            _lineGain.Points.Add(new DataPoint(frequence, gain));
        }
        /// <summary>
        /// Empties the main curves and every annotation, including band overlays and markers from
        /// the analysis methods, then redraws. Comparison series from CreateGainLine remain. Call
        /// the Show* toggles again afterwards to restore the bands.
        /// </summary>
        public void Clear()
        {
            _linePahse.Points.Clear();
            _lineGain.Points.Clear();
            this.plotView1.Model.Annotations.Clear();
            InvalidatePlot();
        }

        /// <summary>
        /// Adds or removes the 0/-6/-10 dB bands as a group; the change shows at the next
        /// InvalidatePlot.
        /// </summary>
        public void Show6DbLine(bool show)
        {
            if (show)
            {
                this.plotView1.Model.Annotations.Add(_Annotation6db);
                this.plotView1.Model.Annotations.Add(_Annotation10db);
                this.plotView1.Model.Annotations.Add(_AnnotationMore10db);
            }
            else
            {
                this.plotView1.Model.Annotations.Remove(_Annotation6db);
                this.plotView1.Model.Annotations.Remove(_Annotation10db);
                this.plotView1.Model.Annotations.Remove(_AnnotationMore10db);
            }
        }
        /// <summary>
        /// Follows the same pattern for the 0/6 dB bands.
        /// </summary>
        public void ShowCloseLoopArea(bool show)
        {
            if (show)
            {
                this.plotView1.Model.Annotations.Add(_AnnotationCloseHigh);
                this.plotView1.Model.Annotations.Add(_AnnotationCloseMid);
                this.plotView1.Model.Annotations.Add(_AnnotationCloseLow);
            }
            else
            {
                this.plotView1.Model.Annotations.Remove(_AnnotationCloseHigh);
                this.plotView1.Model.Annotations.Remove(_AnnotationCloseMid);
                this.plotView1.Model.Annotations.Remove(_AnnotationCloseLow);
            }
        }

        /// <summary>
        /// Follows the same pattern for the -180° line and the two phase bands.
        /// </summary>
        public void ShowAngle30Line(bool show)
        {
            if (show)
            {
                this.plotView1.Model.Annotations.Add(_AnnotationAngle30);
                this.plotView1.Model.Annotations.Add(_AnnotationAngleIner30);
                this.plotView1.Model.Annotations.Add(_AnnotationMore30);
            }
            else
            {
                this.plotView1.Model.Annotations.Remove(_AnnotationAngle30);
                this.plotView1.Model.Annotations.Remove(_AnnotationAngleIner30);
                this.plotView1.Model.Annotations.Remove(_AnnotationMore30);
            }
        }

        /// <summary>
        /// Returns the value stored by the last CalcLimitValue run, or 0 before any run.
        /// </summary>
        public int GetFirstResonateFrequnce()
        {
            return _firstResonateFrequnce;
        }
        public int GetSecondResonateFrequnce()
        {
            return _secondResonateFrequnce;
        }

        /// <summary>
        /// Marks the two highest gain peaks and the lowest valley on the chart, and stores the peak
        /// frequencies for the getters.
        /// </summary>
        public void ShowGainMaxLimitLabel()
        {
            CalcLimitValue();
        }

        /// <summary>
        /// Finds the gain crossover, which is the first gain point below 0 dB. It then finds the
        /// phase crossover, the first phase point below -180° at or after that index. It pins three
        /// labelled markers: crossover frequency, phase margin and gain margin. Each call adds new
        /// markers, and they accumulate until Clear.
        /// </summary>
        public void ShowMargin()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl1));
            //f(phase)=-180 get x(f)
            int gainCount=_lineGain.Points.Count;
            // Holds the index of the first gain point below 0 dB. If none is below, it keeps 0;
            // the index checks below pass for any non-empty series, so point 0 is marked.
            int crossY180Index = 0;
            for (int i = 0; i < gainCount;i++ )
            {
                DataPoint pt=_lineGain.Points[i];
                double y = pt.Y;
                if (y<0)
                {
                    crossY180Index = i;
                    break;
                }
            }

            int phaseCount = _linePahse.Points.Count;
            int crossY0PhaseIndex = 0;
            // Starts at the gain-crossover index, so only a phase crossover at or above that
            // frequency counts. As above, no match leaves the index at 0.
            for (int i = crossY180Index; i < phaseCount; i++)
            {
                double y = _linePahse.Points[i].Y;
                if (y < -180)
                {
                    crossY0PhaseIndex = i;
                    break;
                }
            }

            // Label prefixes come from the control's resources, in the culture captured at
            // construction.
            string strText = resources.GetString("ThroughFrequence", _culture);

            if (crossY180Index < gainCount)
            {
                DataPoint x0 = _lineGain.Points[crossY180Index];
                this.plotView1.Model.Annotations.Add(new PointAnnotation() { X = x0.X, Y = x0.Y, Shape = MarkerType.Circle, Stroke = OxyColors.DarkRed, StrokeThickness = 3, YAxisKey = _yAxisGain.Key, TextVerticalAlignment=OxyPlot.VerticalAlignment.Bottom,TextHorizontalAlignment=OxyPlot.HorizontalAlignment.Left, Text = strText + Convert.ToInt32(x0.X).ToString() + "Hz"});
            }

            // Guards the read of the phase series at the gain-crossover index, which would fail if
            // the phase series were shorter than that index.
            strText = resources.GetString("PhaseMargin", _culture);
            if (crossY180Index < phaseCount)
            {
                DataPoint y180=_linePahse.Points[crossY180Index];
                // Phase margin is the phase at the gain crossover minus -180°, so -135° gives 45°.
                // Convert.ToInt32 rounds to the nearest value with ties to even, so 44.5 becomes
                // 44.
                int phaseY180 = Convert.ToInt32(y180.Y - -180);
                this.plotView1.Model.Annotations.Add(new PointAnnotation() { X = y180.X, Y = y180.Y, Shape = MarkerType.Circle, Stroke = OxyColors.DarkRed, StrokeThickness = 3, YAxisKey = _yAxisPhase.Key, TextVerticalAlignment = OxyPlot.VerticalAlignment.Bottom, Text = strText + phaseY180.ToString("") + "°" });

                // Ends the -180° reference line at the gain-crossover frequency.
                _annotationNeg180.MaximumX = y180.X;

            }

             strText= resources.GetString("GainMargin", _culture);
             // Gain margin is the gain value found at the phase-crossover index, so -12.3 dB shows
             // as -12dB. This relies on the two series sharing indices.
             if (crossY0PhaseIndex < gainCount)
             {
                 DataPoint pt = _lineGain.Points[crossY0PhaseIndex];
                 this.plotView1.Model.Annotations.Add(new PointAnnotation() { X = pt.X, Y = pt.Y, Shape = MarkerType.Circle, Stroke = OxyColors.DarkRed, StrokeThickness = 3, YAxisKey = _yAxisGain.Key, TextVerticalAlignment = OxyPlot.VerticalAlignment.Bottom, TextHorizontalAlignment=OxyPlot.HorizontalAlignment.Left, Text = strText + Convert.ToInt32(pt.Y).ToString() + "dB" });
             }
        }

        #region Frequence Response
        //BW would be the bandwidth of amplitude curve,showing the upper frequency at gain=-3db
        public void ShowBandwidth()
        {
            // Scans from the highest index down and marks the last point still at or above -3 dB.
            // For example, gains 0, -1, -2.5, -4, -10 pick the third point. A curve with no point
            // at or above -3 dB gets no marker.
            int gainCount = _lineGain.Points.Count;
            for (int i = gainCount - 1; i >= 0; i--)
            {
                DataPoint pt = _lineGain.Points[i];
                double y = pt.Y;
                if (y >= -3)
                {
                    DataPoint ptX0 = _lineGain.Points[i];
                    int nx0 = Convert.ToInt32(ptX0.X);
                    this.plotView1.Model.Annotations.Add(new PointAnnotation() { X = _lineGain.Points[i].X, Y = _lineGain.Points[i].Y, Shape = MarkerType.Circle, Stroke = OxyColors.DarkRed, StrokeThickness = 3, YAxisKey = _yAxisGain.Key, TextVerticalAlignment = OxyPlot.VerticalAlignment.Top,TextHorizontalAlignment=OxyPlot.HorizontalAlignment.Center, Text = "BW:" + Math.Abs(nx0).ToString() + "Hz" });
                    break;
                }
            }
            //f(p)=-90 get x
            for (int i = 0; i < gainCount; i++)
            {
                // This loop is bounded by the gain count but reads the phase series, so the phase
                // series needs at least as many points as the gain series. It marks the first
                // phase below -90°.
                var pt = _linePahse.Points[i];
                double y = pt.Y;
                if (y < -90)
                {
                    var ptX = _linePahse.Points[i];
                    int wnx = Convert.ToInt32(ptX.X);
                    this.plotView1.Model.Annotations.Add(new PointAnnotation() { X = _linePahse.Points[i].X, Y = _linePahse.Points[i].Y, Shape = MarkerType.Circle, Stroke = OxyColors.DarkRed, StrokeThickness = 3, YAxisKey = _yAxisPhase.Key, TextVerticalAlignment = OxyPlot.VerticalAlignment.Top, TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Center, Text = "BW:" + wnx.ToString() + "Hz" });
                    break;
                }
            }
        }
        #endregion
       

        //get the peek at frequence response graphics
        //the first is the high peek and the second is low peek
        private void CalcLimitValue()
        {
            // A copy is needed because FindPeek and FindValley sort lists of ten points or fewer
            // in place, which would otherwise reorder the series itself.
            List<DataPoint> vecUpLimit = new List<DataPoint>();
            vecUpLimit.AddRange(_lineGain.Points);

            //Find up limit peek value
            DataPoint firstPeekPoint=new DataPoint();
            DataPoint secondPeekPoint=new DataPoint();
            // Both peak points start as the default DataPoint (0, 0). When no peak is found they
            // stay that way and are marked and stored as 0 Hz.
            FindPeek(vecUpLimit,ref firstPeekPoint,ref secondPeekPoint);
            int firstPeekfrequency = Convert.ToInt32(firstPeekPoint.X);

            //Find low
            DataPoint lowPeekPoint = new DataPoint();
            // Runs on the same copy that FindPeek may have sorted. FindValley sorts short lists
            // again and builds new lists for long ones, so the order FindPeek left does not
            // matter.
            FindValley(vecUpLimit, ref lowPeekPoint);

            int lowfrequency = Convert.ToInt32(lowPeekPoint.X);

            this.plotView1.Model.Annotations.Add(new PointAnnotation() { X = lowPeekPoint.X, Y = lowPeekPoint.Y, Shape = MarkerType.Circle, Stroke = OxyColors.DarkGreen, StrokeThickness = 3, YAxisKey = _yAxisGain.Key, TextVerticalAlignment = OxyPlot.VerticalAlignment.Top, TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Center, Text = lowfrequency.ToString() + "Hz" });
   
            this.plotView1.Model.Annotations.Add(new PointAnnotation() { X = firstPeekPoint.X , Y = firstPeekPoint.Y, Shape = MarkerType.Circle, Stroke = OxyColors.DarkRed, StrokeThickness = 3, YAxisKey = _yAxisGain.Key, Text = firstPeekfrequency.ToString() + "Hz", TextVerticalAlignment = OxyPlot.VerticalAlignment.Bottom, TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Center });

            int secondPeekFreq = Convert.ToInt32(secondPeekPoint.X);
            this.plotView1.Model.Annotations.Add(new PointAnnotation() { X = secondPeekPoint.X, Y = secondPeekPoint.Y, Shape = MarkerType.Circle, Stroke = OxyColors.DarkRed, StrokeThickness = 3, YAxisKey = _yAxisGain.Key, Text = secondPeekFreq.ToString() + "Hz", TextVerticalAlignment = OxyPlot.VerticalAlignment.Bottom, TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Center });

            // GetFirstResonateFrequnce and GetSecondResonateFrequnce return these stored values.
            _firstResonateFrequnce = firstPeekfrequency;
            _secondResonateFrequnce = secondPeekFreq;           
        }

        public double GetFirstResonateWidth()
        {
            return _firstResonateWidth;
        }

        public double GetSecondResonateWidth()
        {
            return _secondResonateWidth;
        }
        private void ResetResonateWidth()
        {
            _firstResonateWidth = -1;
            _secondResonateWidth = -1;
        }
        /// <summary>
        /// Looks up ptLimit in the gain series by exact value equality and returns false if it is
        /// absent. From there it steps outward one point at a time, checking the lower-index
        /// neighbour before the higher one at each distance. It returns the first point whose gain
        /// is below ptLimit's gain minus 3 dB. For example, a -2 dB peak at index 10 gives a -5 dB
        /// target, and indices 9, 11, 8, 12 and so on are tried in that order.
        /// </summary>
        private bool Find3DbWidth(DataPoint ptLimit,ref DataPoint ptWidth)
        {
            bool bRet = false;
            int pos = this._lineGain.Points.FindIndex(xxx => xxx.Equals(ptLimit));
            if (pos == -1)
            {
                return bRet;
            }

            double target3Db = ptLimit.Y - 3;

            int posIner = pos - 1;
            int posBigger = pos + 1;
            while (true)
            {
                // Stops only when both directions are used up. While one side still has points,
                // the search goes on there alone, and it returns false if nothing qualifies.
                if (posIner < 0 && posBigger >= _lineGain.Points.Count)
                {
                    break;
                }

                if (posIner >= 0)
                {
                    DataPoint ptIner = this._lineGain.Points[posIner];
                    double ptIny = ptIner.Y;
                    double dTemp = ptIny - target3Db;
                    if (dTemp < 0)
                    {
                        ptWidth = ptIner;
                        return true;
                    }
                }

                if (posBigger < this._lineGain.Points.Count)
                {
                    DataPoint ptBigger = this._lineGain.Points[posBigger];
                    double ptBigy = ptBigger.Y;
                    double dTemp = ptBigy - target3Db;
                    if (dTemp < 0 )
                    {
                        ptWidth = ptBigger;
                        return true;
                    }
                }
                posIner--;
                posBigger++;
            }

            return bRet;
        }

        /// <summary>
        /// Switches circle markers on or off for both main curves; this takes effect at the next
        /// redraw.
        /// </summary>
        public void ShowMarker(bool show)
        {
            if (show)
            {
                _lineGain.MarkerType = MarkerType.Circle;
                _linePahse.MarkerType = MarkerType.Circle;
            }
            else
            {
                _lineGain.MarkerType = MarkerType.None;
                _linePahse.MarkerType = MarkerType.None;
            }
        }

        /// <summary>
        /// With ten points or fewer, it sorts by gain ascending and takes the last two as the
        /// highest and second highest. The second is set only when there are at least two points.
        /// Longer lists are reduced to their local maxima, and the method recurses on that shorter
        /// list. A list with no local maximum, such as a strictly rising one, ends empty and leaves
        /// both outputs unchanged.
        /// </summary>
        private void FindPeek(List<DataPoint> vecUpLimit, ref DataPoint firstPeekPoint, ref DataPoint secondPeekPoint)
        {
            if (vecUpLimit.Count == 0)
            {
                return;
            }

            if (vecUpLimit.Count <= 10)
            {
                vecUpLimit.Sort(
                    (a, b) =>
                    {
                        if (a.Y > b.Y)
                            return 1;

                        return -1;
                    }
                );

                firstPeekPoint = vecUpLimit[vecUpLimit.Count - 1];

                if (vecUpLimit.Count > 1)
                    secondPeekPoint = vecUpLimit[vecUpLimit.Count - 2];
                return;
            }

            // Records the slope sign between each point and the next: +1 rising, -1 falling, 0
            // flat. There is one entry fewer than there are points.
            List<int> arrayLags = new List<int>(vecUpLimit.Count - 1);
            for (int i = 0; i < vecUpLimit.Count - 1; i++)
            {
                DataPoint m = vecUpLimit[i + 1];
                DataPoint n = vecUpLimit[i];
                if (m.Y > n.Y)
                {
                    arrayLags.Add(1);
                }
                else if (m.Y < n.Y)
                {
                    arrayLags.Add(-1);
                }
                else
                {
                    arrayLags.Add(0);
                }
            }

            int j;
            // Walking backwards, each flat step except the final one takes the already settled
            // sign of the step after it, so a plateau joins the rise or fall that follows. For
            // example, signs +1, 0, 0, -1 become +1, -1, -1, -1, placing the peak at the plateau's
            // first point.
            for (j = arrayLags.Count - 1; j >= 0; j--)
            {
                if (arrayLags[j] == 0 && j == arrayLags.Count - 1)
                {
                    arrayLags[j] = 0;
                }
                else if (arrayLags[j] == 0)
                {
                    if (arrayLags[j + 1] >= 0)
                    {
                        arrayLags[j] = 1;
                    }
                    else
                    {
                        arrayLags[j] = -1;
                    }
                }
            }

            // A rise followed by a fall gives a difference of -2, so the point between those two
            // steps, at index i + 1, is a local maximum. For example, gains 1, 3, 2 give signs +1,
            // -1 and collect the 3.
            List<DataPoint> peekArray = new List<DataPoint>();
            for (int i = 0; i != arrayLags.Count - 1; i++)
            {
                if (i == arrayLags.Count - 1)
                {
                    break;
                }
                int n = arrayLags[i + 1] - arrayLags[i];
                if (n == -2)
                {
                    peekArray.Add(vecUpLimit[i + 1]);
                }
            }
            FindPeek(peekArray, ref firstPeekPoint,ref secondPeekPoint);
        }

        /// <summary>
        /// Finds the lowest point, mirroring FindPeek. With ten points or fewer, it sorts by gain
        /// descending and keeps the last point strictly lower than the one before it, which is the
        /// minimum. Longer lists are reduced to their local minima and recursed on, and an empty
        /// result leaves valleyPoint unchanged.
        /// </summary>
        private void FindValley(List<DataPoint> vecUpLimit, ref DataPoint valleyPoint)
        {
            if (vecUpLimit.Count == 0)
            {
                return;
            }
            if (vecUpLimit.Count <= 10)
            {
                vecUpLimit.Sort(
                    (a, b) =>
                    {
                        if (a.Y > b.Y)
                            return -1;

                        return 1;
                    }
                );

                DataPoint minPoint = vecUpLimit[0];
                for (int i = 1; i<vecUpLimit.Count;i++)
                {
                    DataPoint pre = vecUpLimit[i-1];
                    if (pre.Y > vecUpLimit[i].Y)
                    {
                        minPoint = vecUpLimit[i];
                    }
                }

                valleyPoint = minPoint;
                return;
            }

            List<int> arrayLags = new List<int>(vecUpLimit.Count - 1);
            for (int i = 0; i < vecUpLimit.Count - 1; i++)
            {
                DataPoint m = vecUpLimit[i + 1];
                DataPoint n = vecUpLimit[i];
                // Unlike FindPeek, this compares gains rounded to whole dB, so small steps can
                // count as flat. 2.6 and 3.4 both round to 3 and count as flat, while 2.4 and 2.6
                // round to 2 and 3 and count as rising.
                int my = Convert.ToInt32(m.Y);
                int ny = Convert.ToInt32(n.Y);
                if (my > ny)
                {
                    arrayLags.Add(1);
                }
                else if (my < ny)
                {
                    arrayLags.Add(-1);
                }
                else
                {
                    arrayLags.Add(0);
                }
            }

            int j;
            for (j = arrayLags.Count - 1; j >= 0; j--)
            {
                if (arrayLags[j] == 0 && j == arrayLags.Count - 1)
                {
                    arrayLags[j] = 0;
                }
                else if (arrayLags[j] == 0)
                {
                    if (arrayLags[j + 1] >= 0)
                    {
                        arrayLags[j] = 1;
                    }
                    else
                    {
                        arrayLags[j] = -1;
                    }
                }
            }

            // A fall followed by a rise gives +2 and marks a local minimum at index i + 1.
            List<DataPoint> peekArray = new List<DataPoint>();
            for (int i = 0; i != arrayLags.Count - 1; i++)
            {
                if (i == arrayLags.Count - 1)
                {
                    break;
                }
                int n = arrayLags[i + 1] - arrayLags[i];
                if (n == 2)
                {
                    peekArray.Add(vecUpLimit[i + 1]);
                }
            }
            FindValley(peekArray, ref valleyPoint);
        }


        /// <summary>
        /// Adds a comparison pair titled name_gain and name_phase in one colour, built from
        /// parallel arrays read up to length, so length must not exceed any array's size. Unlike
        /// the main pair, these series carry titles, which is how ShowCompareline and
        /// RemoveCompareline find them. Clear leaves them in place, and the analysis methods ignore
        /// them.
        /// </summary>
        public void CreateGainLine(string name,byte R,byte G,byte B,double []gain,double []phase,double []freq,int length)
        {
            LineSeries lineGain = new LineSeries
            {
                Color = OxyColor.FromRgb(R, G, B),
                Title = name + "_gain",
                YAxisKey = _yAxisGain.Key,
                TrackerFormatString = "Frequency(Hz):{2:0}\r\nGain(dB):{4:0.00}"
            };
      

            LineSeries linePhase = new LineSeries
            {
                Color = OxyColor.FromRgb(R, G, B),
                Title = name + "_phase",
                YAxisKey = _yAxisPhase.Key,
                TrackerFormatString = "Frequency(Hz):{2:0}\r\nPhase(°):{4:0.00}"
            };

            for (int i = 0; i < length; i++)
            {
                double f = freq[i];
                double g = gain[i];
                double p= phase[i];

                lineGain.Points.Add(new DataPoint(f, g));
                linePhase.Points.Add(new DataPoint(f, p));
            }
            _plotModel.Series.Add(lineGain);
            _plotModel.Series.Add(linePhase);
        }

        /// <summary>
        /// Matches by substring, so any title containing name is affected; for example, name "A"
        /// also hides "AB_gain". Untitled series, including the two main curves, are skipped by the
        /// null check.
        /// </summary>
        public void ShowCompareline(string name,bool show)
        {
            List<Series> lines = _plotModel.Series.ToList().FindAll((t) =>  (t.Title != null && t.Title.Contains(name))  );

            foreach (Series lin in lines)
            {
                lin.IsVisible=show;
            }
            _plotModel.InvalidatePlot(false);
        }

        public void RemoveCompareline(string name)
        {
            // Matches are collected into a separate list first, so removing them does not change
            // the collection being iterated.
            List<Series> lines = _plotModel.Series.ToList().FindAll((t) => (t.Title != null && t.Title.Contains(name)));

            foreach (Series lin in lines)
            {
                _plotModel.Series.Remove(lin);
            }

            _plotModel.InvalidatePlot(false);
        }

        /// <summary>
        /// Reads the Language key from the Setting section of MemeData\Setting.ini under the
        /// application's base folder. "CHS" selects zh-CN, and any other value selects en. This
        /// sets the UI culture of the whole calling thread, not only this control.
        /// </summary>
        public void LoadLanguage()
        {
            string strPath = Convert.ToString(AppDomain.CurrentDomain.BaseDirectory);
            string inipath = strPath + @"MemeData\Setting.ini";
            OSCChartUsercontrolOld.Files.FilesINI fIni = new OSCChartUsercontrolOld.Files.FilesINI();

            string strline = fIni.INIRead("Setting", "Language", inipath);
            if (strline == "CHS")
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
            }
            else
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            }
        }
    }
}
