/*
 * Builds Bode chart controls from gain and phase samples and checks the OxyPlot model behind them:
 * plotted points and axis scopes, band rectangles, bandwidth, margin and resonance labels, markers
 * and compare curves, mouse zoom, pan and reset, and the language read from a settings file. Each
 * test creates a chart with Chart, which places sample i at 10·(i+1) Hz. It then finds the named
 * PlotView with Model and lists the point-annotation labels with Texts, in the order they were
 * added. The other test classes import these helpers and ResonantGain through a static using.
 * Parallel runs are switched off for the whole assembly, so tests that write the settings file or
 * change the thread's UI culture never overlap.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using OSCChartUsercontrolOld;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Series;
using OxyPlot.WindowsForms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChartControls.Tests
{
    public class BodeChartTests
    {
        // Two resonance peaks (8 dB at 110 Hz, 5 dB at 30 Hz) and a valley (-5 dB at 70 Hz).
        internal static readonly double[] ResonantGain = { 0, 1, 5, 1, 0, -2, -5, -2, 0, 3, 8, 3, 0, -1, -2 };

        /// <summary>
        /// Frequencies come from the index, not from the arrays, so a 15-point array spans 10 to
        /// 150 Hz. Values are cast to float, and phase must have at least as many entries as gain
        /// or the loop throws IndexOutOfRangeException.
        /// </summary>
        internal static UserControl1 Chart(double[] gain, double[] phase)
        {
            var chart = new UserControl1();
            for (int i = 0; i < gain.Length; i++)
            {
                chart.AddGainData(10 * (i + 1), (float)gain[i]);
                chart.AddPhaseData(10 * (i + 1), (float)phase[i]);
            }
            return chart;
        }

        /// <summary>
        /// Find searches child controls recursively. Single throws when the name matches no view or
        /// more than one, so a renamed or duplicated PlotView fails here rather than in a later
        /// assert.
        /// </summary>
        internal static PlotModel Model(Control chart, string name = "plotView1")
        {
            return ((PlotView)chart.Controls.Find(name, true).Single()).Model;
        }

        /// <summary>
        /// Only PointAnnotation labels are kept, so rectangles and lines never appear in the
        /// asserted lists.
        /// </summary>
        internal static List<string> Texts(PlotModel model)
        {
            return model.Annotations.OfType<PointAnnotation>().Select(a => a.Text).ToList();
        }

        /// <summary>
        /// A constant curve, used for phase where only the gain drives what the test checks.
        /// </summary>
        private static double[] Flat(int n, double value)
        {
            return Enumerable.Repeat(value, n).ToArray();
        }

        [Fact]
        public void PlotsPointsWithinTheScopes()
        {
            var chart = Chart(new double[] { 1, -2 }, new double[] { -10, -20 });
            chart.SetGainScope(-40, 20);
            chart.SetPhaseScope(-270, 90);
            chart.InvalidatePlot();

            var model = Model(chart);
            // The asserts pin the series order: index 1 holds the gain points and index 0 the
            // phase points. Likewise the gain scope lands on axis y2 and the phase scope on y1.
            var gain = (LineSeries)model.Series[1];
            Assert.Equal(new[] { new DataPoint(10, 1), new DataPoint(20, -2) }, gain.Points);
            Assert.Equal(new DataPoint(20, -20), ((LineSeries)model.Series[0]).Points[1]);
            Assert.Equal(-40, model.GetAxis("y2").Minimum);
            Assert.Equal(90, model.GetAxis("y1").Maximum);
        }

        [Fact]
        public void ClosedLoopViewShowsBandsAndBandwidth()
        {
            // Gain passes -3 dB between 30 Hz (-2) and 40 Hz (-4), and phase passes -90° between
            // the same two points (-80 to -100). The expected bandwidth labels name 30 Hz and 40
            // Hz.
            var chart = Chart(new double[] { 2, 0, -2, -4, -10 }, new double[] { -10, -45, -80, -100, -150 });
            chart.ShowCloseLoopArea(true);
            chart.ShowBandwidth();

            var model = Model(chart);
            Assert.Equal(3, model.Annotations.OfType<RectangleAnnotation>().Count());
            Assert.Equal(new[] { "BW:30Hz", "BW:40Hz" }, Texts(model));
            // Switching the closed-loop view off removes every rectangle from the same model
            // object fetched above.
            chart.ShowCloseLoopArea(false);
            Assert.Empty(model.Annotations.OfType<RectangleAnnotation>());
        }

        [Fact]
        public void MarginViewShowsBandsLineAndMargins()
        {
            // Gain first drops below 0 dB at 30 Hz (-2), where phase is -135°, so the phase margin
            // is 180 - 135 = 45°. Phase first passes -180° at 50 Hz (-190°), where gain is -12 dB,
            // and this control reports that gain unchanged as the gain margin.
            var chart = Chart(new double[] { 10, 5, -2, -8, -12, -20 }, new double[] { -90, -120, -135, -170, -190, -220 });
            chart.Show6DbLine(true);
            chart.ShowAngle30Line(true);
            chart.ShowMargin();

            var model = Model(chart);
            // With the 6 dB line and the 30° line both on, five band rectangles and exactly one
            // line annotation are expected, a horizontal one at -180.
            Assert.Equal(5, model.Annotations.OfType<RectangleAnnotation>().Count());
            var line = model.Annotations.OfType<LineAnnotation>().Single();
            Assert.Equal(LineAnnotationType.Horizontal, line.Type);
            Assert.Equal(-180, line.Y);
            Assert.Equal(new[] { "Crossover frequency: 30Hz", "Phase margin: 45°", "Gain margin: -12dB" }, Texts(model));
        }

        [Fact]
        public void MarginsFallOnTheFirstPointWhenNothingCrosses()
        {
            // No gain point reaches 0 dB and no phase point passes -180°, so every label comes
            // from the 10 Hz sample: phase margin 180 - 100 = 80° and gain margin 3 dB.
            var chart = Chart(new double[] { 3, 2, 1 }, new double[] { -100, -120, -150 });
            chart.ShowMargin();

            Assert.Equal(new[] { "Crossover frequency: 10Hz", "Phase margin: 80°", "Gain margin: 3dB" }, Texts(Model(chart)));
        }

        [Fact]
        public void ResonanceViewMarksPeaksAndValley()
        {
            // Gain index 10 (8 dB) is at 110 Hz, index 2 (5 dB) at 30 Hz, and the valley at index
            // 6 (-5 dB) at 70 Hz. The labels list the valley first, then the first and second
            // peak.
            var chart = Chart(ResonantGain, Flat(15, -90));
            chart.ShowGainMaxLimitLabel();

            Assert.Equal(110, chart.GetFirstResonateFrequnce());
            Assert.Equal(30, chart.GetSecondResonateFrequnce());
            Assert.Equal(new[] { "70Hz", "110Hz", "30Hz" }, Texts(Model(chart)));
            // The search works on a copy: the drawn curve keeps its order.
            Assert.Equal(10, ((LineSeries)Model(chart).Series[1]).Points[0].X);
        }

        [Fact]
        public void PeakSearchRules()
        {
            // Up to 10 points: the two highest and the lowest, whether local extremes or not.
            var small = Chart(new double[] { 1, 2, 3, 4, 5 }, Flat(5, 0));
            // The highest of the five rising points is 50 Hz and the next is 40 Hz. The lowest, 10
            // Hz, is listed first.
            small.ShowGainMaxLimitLabel();
            Assert.Equal(50, small.GetFirstResonateFrequnce());
            Assert.Equal(40, small.GetSecondResonateFrequnce());
            Assert.Equal("10Hz", Texts(Model(small))[0]);

            // A flat top counts from its first point; a single peak leaves the second at 0.
            var plateau = Chart(new double[] { 0, 1, 3, 3, 3, 1, 0, -1, -2, -3, -4, -5 }, Flat(12, 0));
            plateau.ShowGainMaxLimitLabel();
            Assert.Equal(30, plateau.GetFirstResonateFrequnce());
            Assert.Equal(0, plateau.GetSecondResonateFrequnce());

            // No points: the markers and frequencies stay at 0.
            var empty = new UserControl1();
            empty.ShowGainMaxLimitLabel();
            Assert.Equal(0, empty.GetFirstResonateFrequnce());
            Assert.Equal(new[] { "0Hz", "0Hz", "0Hz" }, Texts(Model(empty)));
        }

        [Fact]
        public void ValleySearchTreatsSubDecibelStepsAsFlat()
        {
            // 12 points falling by 0.3 dB steps to a 0.1 dB dip, then up: rounded to whole dB the
            // dip is flat, and the valley is the first point of the last fall.
            var chart = Chart(new double[] { 5, 4, 3, 2, 1, 0.3, 0.1, 0.2, 1, 2, 3, 4 }, Flat(12, 0));
            // Rounded to whole dB, indices 5 to 7 (0.3, 0.1, 0.2) all read 0, so the raw minimum
            // of 0.1 dB at 70 Hz is not chosen. Index 5 is 60 Hz.
            chart.ShowGainMaxLimitLabel();
            Assert.Equal("60Hz", Texts(Model(chart))[0]);
        }

        [Fact]
        public void MarkersClearAndCompareLines()
        {
            var chart = Chart(new double[] { 1, 0 }, new double[] { -10, -20 });
            var model = Model(chart);
            // ShowMarker sets the marker type on every line series in the model: circles on true,
            // none on false.
            chart.ShowMarker(true);
            Assert.All(model.Series.Cast<LineSeries>(), s => Assert.Equal(MarkerType.Circle, s.MarkerType));
            chart.ShowMarker(false);
            Assert.All(model.Series.Cast<LineSeries>(), s => Assert.Equal(MarkerType.None, s.MarkerType));

            // The second array becomes the phase curve, and the last argument limits each curve to
            // two points. The 30 Hz samples are dropped, so Ref_phase ends at (20, -6).
            chart.CreateGainLine("Ref", 255, 0, 0, new double[] { -1, -2, -3 }, new double[] { -5, -6, -7 }, new double[] { 10, 20, 30 }, 2);
            // The chart's own series have no title, so a non-null title picks out the compare
            // curves.
            var compare = model.Series.Where(s => s.Title != null).Cast<LineSeries>().ToList();
            Assert.Equal(new[] { "Ref_gain", "Ref_phase" }, compare.Select(s => s.Title));
            Assert.Equal(new DataPoint(20, -6), compare[1].Points.Last());
            chart.ShowCompareline("Ref", false);
            Assert.All(compare, s => Assert.False(s.IsVisible));

            chart.ShowCloseLoopArea(true);
            // Clear empties the points and removes every annotation, the closed-loop bands
            // included, but keeps all four series. Only RemoveCompareline takes the two Ref curves
            // away.
            chart.Clear();
            Assert.Empty(((LineSeries)model.Series[0]).Points);
            Assert.Empty(model.Annotations);
            Assert.Equal(4, model.Series.Count);
            chart.RemoveCompareline("Ref");
            Assert.Equal(2, model.Series.Count);
        }

        [Fact]
        public void MouseZoomsPansAndResetsTheFrequencyAxis()
        {
            var chart = Chart(ResonantGain, Flat(15, -90));
            // The size gives the view real pixels, so the screen positions below map onto the
            // axes.
            chart.Size = new System.Drawing.Size(800, 600);
            var view = (PlotView)chart.Controls.Find("plotView1", true).Single();
            // Painting lays out the axes, as a shown window does.
            using (var bitmap = new System.Drawing.Bitmap(view.Width, view.Height))
            {
                view.DrawToBitmap(bitmap, view.ClientRectangle);
            }
            var axis = view.Model.DefaultXAxis;
            // A point in the gain pane, the upper half of the plot.
            var center = new ScreenPoint(view.Width / 2, view.Height / 4);

            // One wheel notch over the gain pane zooms in, moving both ends of the frequency axis
            // inside 3 to 10000, the range that the reset restores.
            view.Controller.HandleMouseWheel(view, new OxyMouseWheelEventArgs { Delta = 120, Position = center });
            Assert.True(axis.ActualMinimum > 3 && axis.ActualMaximum < 10000);
            double min = axis.ActualMinimum;

            // A left drag of 100 pixels to the right pans toward lower frequencies, so the minimum
            // falls below the zoomed value saved above.
            view.Controller.HandleMouseDown(view, new OxyMouseDownEventArgs { ChangedButton = OxyMouseButton.Left, ClickCount = 1, Position = center });
            view.Controller.HandleMouseMove(view, new OxyMouseEventArgs { Position = new ScreenPoint(center.X + 100, center.Y) });
            view.Controller.HandleMouseUp(view, new OxyMouseEventArgs { Position = new ScreenPoint(center.X + 100, center.Y) });
            Assert.True(axis.ActualMinimum < min);

            // A right click resets the axis to 3 and 10000, compared to six decimal places.
            view.Controller.HandleMouseDown(view, new OxyMouseDownEventArgs { ChangedButton = OxyMouseButton.Right, ClickCount = 1, Position = center });
            Assert.Equal(3, axis.ActualMinimum, 6);
            Assert.Equal(10000, axis.ActualMaximum, 6);
        }

        [Fact]
        public void LanguageComesFromSettingIni()
        {
            var english = Chart(new double[] { 3, -1 }, new double[] { -100, -120 });
            // Without a settings file the labels are in English.
            Assert.Equal("Low band", english.Controls.Find("label_low", true).Single().Text);

            // The same path LoadLanguage reads: BaseDirectory + "MemeData\Setting.ini".
            string folder = System.AppDomain.CurrentDomain.BaseDirectory + "MemeData";
            Directory.CreateDirectory(folder);
            // Language appears twice. The Chinese result expected below shows that the [Setting]
            // entry decides, not the ENG value in the earlier [Other] section.
            File.WriteAllText(Path.Combine(folder, "Setting.ini"), "[Other]\nLanguage=ENG\n[Setting]\nLanguage=CHS\n");
            try
            {
                var chinese = Chart(new double[] { 3, -1 }, new double[] { -100, -120 });
                Assert.Equal("低频段", chinese.Controls.Find("label_low", true).Single().Text);
                chinese.ShowMargin();
                // Gain goes from 3 dB at 10 Hz to -1 dB at 20 Hz, so the crossover is 20 Hz,
                // written in the Chinese text with its full-width colon.
                Assert.Equal("穿越频率：20Hz", Texts(Model(chinese))[0]);
            }
            finally
            {
                // The folder is removed and the UI culture is set back to English, so later tests
                // see the default texts.
                Directory.Delete(folder, true);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            }
        }
    }
}
