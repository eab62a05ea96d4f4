/*
 * Checks the Nichols control, which draws a grid of twelve labelled contours with a critical point
 * at (-180°, 0 dB). Samples from AddOpenPhaseData feed both the Nichols curve and four Bode panes
 * for open- and closed-loop gain and phase, each with its bands and margin or bandwidth labels.
 * Chart sets the UI culture before building the control, because titles and label language follow
 * the culture at construction. The Chinese test shows this by switching back to English before
 * ShowMargin. Compare curves, margin arrows and Clear are checked against the models of the named
 * plot views.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using OSCChartUsercontrol;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Series;
using Xunit;
using static ChartControls.Tests.BodeChartTests;

namespace ChartControls.Tests
{
    public class NicholsTests
    {
        // Open-loop gain crosses 0 dB at 30 Hz (phase -135°) and phase crosses -180° at 50 Hz (-12 dB).
        private static Nichols Chart(CultureInfo culture = null)
        {
            Thread.CurrentThread.CurrentUICulture = culture ?? new CultureInfo("en");
            var chart = new Nichols();
            double[] closeGain = { 1, 3, 0, -2, -5, -9 };
            double[] closePhase = { -10, -40, -80, -100, -130, -170 };
            double[] openGain = { 20, 8, -2, -6, -12, -20 };
            double[] openPhase = { -100, -120, -135, -170, -190, -220 };
            for (int i = 0; i < 6; i++)
            {
                // Arguments go frequency, then closed-loop phase and gain, then open-loop phase
                // and gain.
                chart.AddOpenPhaseData(10 * (i + 1), (float)closePhase[i], (float)closeGain[i], (float)openPhase[i], (float)openGain[i]);
            }
            return chart;
        }

        private static LineSeries[] Contours(Nichols chart)
        {
            // The contours are the first twelve series, and the data curve follows at index 12.
            return Model(chart, "plotNichols").Series.Cast<LineSeries>().Take(12).ToArray();
        }

        [Fact]
        public void GridHasTwelveLabelledContoursAndTheCriticalPoint()
        {
            var model = Model(new Nichols(), "plotNichols");
            string[] titles = { "6dB", "2dB", "4dB", "1dB", "0.5dB", "0.25dB", "0dB", "-1dB", "-3dB", "-6dB", "-12dB", "-20dB" };
            // Titles and text labels share one order, which is not sorted by value.
            Assert.Equal(titles, model.Series.Take(12).Select(s => s.Title));
            Assert.Equal(titles, model.Annotations.OfType<TextAnnotation>().Select(a => a.Text));
            var critical = model.Annotations.OfType<PointAnnotation>().Single();
            Assert.Equal(new DataPoint(-180, 0), new DataPoint(critical.X, critical.Y));
        }

        [Fact]
        public void ContoursAreUnwrappedAndCutAt50Db()
        {
            foreach (var contour in Contours(new Nichols()))
            {
                var points = contour.Points;
                // Every point stays below 50 dB, and neighbouring points never jump 120° or more
                // in phase, so no contour wraps between -180° and +180°.
                Assert.All(points, p => Assert.True(p.Y < 50, contour.Title));
                for (int i = 1; i < points.Count; i++)
                {
                    Assert.True(points[i].X - points[i - 1].X < 120 && points[i].X - points[i - 1].X > -120, contour.Title);
                }
            }
            // Index 6 is the 0 dB contour, with between 900 and 999 points and reaching -270° at
            // its left end.
            var zeroDb = Contours(new Nichols())[6].Points;
            Assert.InRange(zeroDb.Count, 900, 999);
            Assert.Equal(-270, zeroDb.Min(p => p.X), 0);
        }

        [Fact]
        public void UpdateDataDrawsCurveBandsAndMarkers()
        {
            var chart = Chart();
            chart.UpdateData();

            var nichols = (LineSeries)Model(chart, "plotNichols").Series[12];
            // Point 2 pairs the open-loop phase and gain of the 30 Hz sample: (-135°, -2 dB).
            Assert.Equal(new DataPoint(-135, -2), nichols.Points[2]);
            var openGain = Model(chart, "plotView_Open_Gain");
            Assert.Equal(3, openGain.Annotations.OfType<RectangleAnnotation>().Count());
            // Gain crosses 0 dB at 30 Hz. Phase passes -180° at 50 Hz, where open-loop gain is -12
            // dB, and this control shows it as a positive 12 dB, unlike the Bode chart's -12.
            Assert.Equal(new[] { "Crossover frequency: 30Hz", "Gain margin: 12dB" }, Texts(openGain));
            var openPhase = Model(chart, "plotView_Open_Phase");
            Assert.Equal(-180, openPhase.Annotations.OfType<LineAnnotation>().Single().Y);
            // The -180° line goes to the open-loop phase pane, together with two bands and the 45°
            // margin (180 - 135).
            Assert.Equal(2, openPhase.Annotations.OfType<RectangleAnnotation>().Count());
            Assert.Equal(new[] { "Phase margin: 45°" }, Texts(openPhase));
            var closeGain = Model(chart, "plotView_Close_Gain");
            Assert.Equal(3, closeGain.Annotations.OfType<RectangleAnnotation>().Count());
            Assert.Equal(new[] { "BW:40Hz" }, Texts(closeGain));
            // Both closed-loop panes carry the same 40 Hz bandwidth label.
            Assert.Equal(new[] { "BW:40Hz" }, Texts(Model(chart, "plotView_Close_Phase")));

            chart.Clear();
            Assert.Empty(nichols.Points);
            Assert.Empty(openGain.Annotations);
            // Clear removes data and pane annotations but keeps the grid's thirteen: twelve
            // contour labels and the critical point.
            Assert.Equal(13, Model(chart, "plotNichols").Annotations.Count);
        }

        [Fact]
        public void MarginsFallOnTheFirstPointWhenNothingCrosses()
        {
            var chart = new Nichols();
            // Nothing crosses, so every label comes from the 10 Hz sample: 6 dB gain, and a phase
            // margin of 180 - 100 = 80°.
            chart.AddOpenPhaseData(10, -20, 0, -100, 6);
            chart.AddOpenPhaseData(20, -30, -1, -150, 3);
            chart.ShowMargin();

            Assert.Equal(new[] { "Crossover frequency: 10Hz", "Gain margin: 6dB" }, Texts(Model(chart, "plotView_Open_Gain")));
            Assert.Equal(new[] { "Phase margin: 80°" }, Texts(Model(chart, "plotView_Open_Phase")));
        }

        [Fact]
        public void CompareCurvesAreMatchedByName()
        {
            var chart = Chart();
            double[] values = { 1, 2, 3 };
            // The last argument is the point count. Compare curves start hidden in the open-phase
            // pane.
            chart.CreateCompareLine("Ref", 0, 0, 255, values, values, new double[] { 10, 20, 30 }, values, values, 3);
            chart.CreateCompareLine("RefB", 0, 0, 255, values, values, new double[] { 10, 20, 30 }, values, values, 3);
            var openPhase = Model(chart, "plotView_Open_Phase");
            Assert.All(openPhase.Series.Skip(1), s => Assert.False(s.IsVisible));

            chart.ShowCompareNicholsLine("RefB", true);
            // Showing RefB leaves Ref hidden, so showing needs the full name. Removing Ref,
            // however, also takes the RefB curves out of this pane and the closed-loop gain pane.
            Assert.Equal(new[] { false, true }, openPhase.Series.Skip(1).Select(s => s.IsVisible));
            chart.RemoveNicholsLine("Ref");
            Assert.Equal(new[] { "Open-loop phase" }, openPhase.Series.Select(s => s.Title));
            Assert.Single(Model(chart, "plotView_Close_Gain").Series);
        }

        [Fact]
        public void PhaseAndGainMarginArrows()
        {
            var chart = new Nichols();
            // The phase-margin arrow reads 45 (-135 minus -180), and the gain-margin arrow reads
            // -12, the -12.4 dB rounded. Both start at the critical point.
            chart.AddPGMAnnotations(new DataPoint(-180, -12.4), new DataPoint(-135, 0));

            var arrows = Model(chart, "plotNichols").Annotations.OfType<ArrowAnnotation>().ToList();
            Assert.Equal(new[] { "45", "-12" }, arrows.Select(a => a.Text));
            Assert.All(arrows, a => Assert.Equal(new DataPoint(-180, 0), a.StartPoint));
            Assert.Equal(new DataPoint(-180, -12.4), arrows[1].EndPoint);
        }

        [Fact]
        public void ChineseTitlesAndMarginTexts()
        {
            var chart = Chart(new CultureInfo("zh-CN"));
            // The culture is reset before ShowMargin, yet the margin texts stay Chinese, so the
            // language was fixed when the control was built.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            chart.ShowMargin();

            Assert.Equal("开环增益", Model(chart, "plotView_Open_Gain").Title);
            Assert.Equal("闭环相位", Model(chart, "plotView_Close_Phase").Title);
            Assert.Equal("穿越频率：30Hz", Texts(Model(chart, "plotView_Open_Gain"))[0]);
            Assert.Equal("相位裕度：45°", Texts(Model(chart, "plotView_Open_Phase"))[0]);
        }
    }
}
