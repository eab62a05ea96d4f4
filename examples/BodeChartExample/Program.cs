/*
 * Sweeps the sample loop over 200 log-spaced frequencies and feeds gain and phase into the chart
 * point by point, then turns on the chosen view's overlays and shows the chart docked in a Form.
 * The main curve is the open loop in the margin view and the closed loop otherwise. Its phase is
 * unwrapped against the previous point. The comparison curve is built from whole arrays and
 * registered under a name that ShowCompareline then uses.
 */
using System;
using System.Windows.Forms;
using OSCChartUsercontrolOld;

// Hosts the Bode chart with the sample loop. The view is picked by the first argument:
// closed-loop (the default), margin or resonance. The open loop with half the gain is added as a
// comparison curve, shown in the margin view.
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        string view = args.Length > 0 ? args[0] : "closed-loop";
        bool open = view == "margin";
        const int count = 200;
        var freq = new double[count];
        var halfGain = new double[count];
        var halfPhase = new double[count];
        var chart = new UserControl1 { Dock = DockStyle.Fill };
        // At low frequency the open loop's integrator sits near -90° and the closed loop near 0°,
        // so the unwrap starts on the right branch.
        double phase = open ? -90 : 0;
        for (int i = 0; i < count; i++)
        {
            freq[i] = SampleLoop.Frequency(i, count);
            var response = open ? SampleLoop.Open(freq[i], 150) : SampleLoop.Closed(freq[i], 150);
            phase = SampleLoop.Degrees(response, phase);
            chart.AddGainData((float)freq[i], (float)SampleLoop.Db(response));
            chart.AddPhaseData((float)freq[i], (float)phase);
            // The comparison gain is always the half-gain open loop, but its phase is the main
            // curve's; a positive gain does not change the open loop's angle, so in the margin
            // view the two match.
            halfGain[i] = SampleLoop.Db(SampleLoop.Open(freq[i], 75));
            halfPhase[i] = phase;
        }
        switch (view)
        {
            case "margin":
                chart.Show6DbLine(true);
                chart.ShowAngle30Line(true);
                chart.ShowMargin();
                break;
            case "resonance":
                chart.ShowGainMaxLimitLabel();
                Console.WriteLine("First resonance: " + chart.GetFirstResonateFrequnce() + " Hz");
                Console.WriteLine("Second resonance: " + chart.GetSecondResonateFrequnce() + " Hz");
                break;
            default:
                chart.ShowCloseLoopArea(true);
                chart.ShowBandwidth();
                break;
        }
        chart.CreateGainLine("Half gain", 0, 0, 255, halfGain, halfPhase, freq, count);
        chart.ShowCompareline("Half gain", open);
        chart.InvalidatePlot();

        var form = new Form { Text = "Bode chart: " + view, Width = 800, Height = 600 };
        form.Controls.Add(chart);
        Application.Run(form);
    }
}
