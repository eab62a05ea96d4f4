using System;
using System.Windows.Forms;
using OSCChartUsercontrolOld;

// Does the host's part for the mechanical Bode chart dialog: MFC's start of the DLL, the dialog
// object and its DoDataExchange as OnInitDialog runs it, and the chart put on a Form. The view is
// picked in the dialog's combo box by the first argument: closed-loop (the default), margin or
// resonance. The data is the sample loop on the dialog's frequency bins.
unsafe static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Module1.ChartAppInitInstance(Module1.theApp);

        var dialog = (CMechanicalBodeChart*)Module1.@new(CMechanicalBodeChart.ObjectSize);
        int* exchange = stackalloc int[2];
        exchange[0] = 0;
        exchange[1] = (int)dialog;
        Module1.MechanicalBodeChartDoDataExchange(dialog, (CDataExchange*)exchange);
        UserControl1 chart = Module1.GetChartControl((dd*)((byte*)dialog + 156));

        const int sampleFrequency = 16000;
        *(int*)((byte*)dialog + 2720160) = sampleFrequency;
        string view = args.Length > 0 ? args[0] : "closed-loop";
        int mode = Array.IndexOf(new[] { "closed-loop", "margin", "resonance" }, view);
        Module1.SendMessageA((HWND__*)(*(int*)((byte*)dialog + 2720068)), 334u, (uint)mode, 0);

        int count = (int)Module1.MechanicalBodeChartGetMaxFrequencyIndex(dialog);
        var gain = new double[count];
        var phase = new double[count];
        var freq = new double[count];
        double previous = mode == 1 ? -90 : 0;
        for (int i = 0; i < count; i++)
        {
            freq[i] = (i + 1) * (double)sampleFrequency / 4096;
            var response = mode == 1 ? SampleLoop.Open(freq[i], 150) : SampleLoop.Closed(freq[i], 150);
            gain[i] = SampleLoop.Db(response);
            phase[i] = previous = SampleLoop.Degrees(response, previous);
        }
        fixed (double* g = gain, p = phase, f = freq)
        {
            Module1.MechanicalBodeChartShowData(dialog, g, p, f, count);
        }
        Console.WriteLine("Resonance fields: " + *(int*)((byte*)dialog + 2720288) + " Hz, " + *(int*)((byte*)dialog + 2720292) + " Hz");

        chart.Dock = DockStyle.Fill;
        var form = new Form { Text = "Mechanical Bode chart: " + view, Width = 800, Height = 600 };
        form.Controls.Add(chart);
        Application.Run(form);
    }
}
