/*
 * Works out the open loop, the closed loop and their half-gain versions at each of 200 log-spaced
 * frequencies, hands each point to the chart, then adds the comparison curve and the margin arrows
 * and shows the chart in a Form. Phases are unwrapped against the previous point, starting at -90°
 * for open loops and 0° for closed ones.
 */
using System;
using System.Windows.Forms;
using OSCChartUsercontrol;
using OxyPlot;

// Hosts the Nichols chart with the sample loop L and its closed loop T = L / (1 + L). The loop
// with half the gain is shown as a comparison curve, and the margin arrows point at the
// crossovers.
static class Program
{
    [STAThread]
    static void Main()
    {
        const int count = 200;
        var freq = new double[count];
        var gainOpen = new double[count];
        var phaseOpen = new double[count];
        var halfGain = new double[count];
        var halfPhase = new double[count];
        var halfGainOpen = new double[count];
        var chart = new Nichols { Dock = DockStyle.Fill };
        double phase = 0;
        for (int i = 0; i < count; i++)
        {
            freq[i] = SampleLoop.Frequency(i, count);
            gainOpen[i] = SampleLoop.Db(SampleLoop.Open(freq[i], 150));
            // On the first point the unwrap starts at -90°, the integrator's angle; after that it
            // uses the previous open-loop entry.
            phaseOpen[i] = SampleLoop.Degrees(SampleLoop.Open(freq[i], 150), i == 0 ? -90 : phaseOpen[i - 1]);
            phase = SampleLoop.Degrees(SampleLoop.Closed(freq[i], 150), phase);
            halfGainOpen[i] = SampleLoop.Db(SampleLoop.Open(freq[i], 75));
            halfGain[i] = SampleLoop.Db(SampleLoop.Closed(freq[i], 75));
            halfPhase[i] = SampleLoop.Degrees(SampleLoop.Closed(freq[i], 75), i == 0 ? 0 : halfPhase[i - 1]);
            // Each call passes the closed loop's phase and dB, then the open loop's phase and dB
            // at the same frequency.
            chart.AddOpenPhaseData((float)freq[i], (float)phase, (float)SampleLoop.Db(SampleLoop.Closed(freq[i], 150)), (float)phaseOpen[i], (float)gainOpen[i]);
        }
        // Called once, after all points are in and before the comparison curve is added.
        chart.UpdateData();
        chart.CreateCompareLine("Half gain", 0, 0, 255, halfGain, halfPhase, freq, halfGainOpen, phaseOpen, count);
        chart.ShowCompareNicholsLine("Half gain", true);

        // Crossovers are the first index where the open-loop gain drops below 0 dB or its phase
        // below -180°; FindIndex gives -1 when there is none, and the array reads below would then
        // throw.
        int gainCrossover = Array.FindIndex(gainOpen, g => g < 0);
        int phaseCrossover = Array.FindIndex(phaseOpen, p => p < -180);
        // The gain margin arrow sits at -180° with the gain found there, and the phase margin
        // arrow sits at 0 dB with the phase found there.
        chart.AddPGMAnnotations(new DataPoint(-180, gainOpen[phaseCrossover]), new DataPoint(phaseOpen[gainCrossover], 0));
        // Phase margin is the crossover phase plus 180 (-130° gives 50°), and gain margin is the
        // negated gain at the phase crossover.
        Console.WriteLine("Phase margin: " + (phaseOpen[gainCrossover] + 180).ToString("f0") + "°, gain margin: " + (-gainOpen[phaseCrossover]).ToString("f0") + " dB");

        var form = new Form { Text = "Nichols chart", Width = 1000, Height = 600 };
        form.Controls.Add(chart);
        Application.Run(form);
    }
}
