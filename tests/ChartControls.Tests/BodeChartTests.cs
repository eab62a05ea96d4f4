using System.Linq;
using OSCChartUsercontrolOld;
using OxyPlot.WindowsForms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChartControls.Tests
{
    public class BodeChartTests
    {
        [Fact]
        public void Smoke()
        {
            var chart = new UserControl1();
            var view = chart.Controls.OfType<PlotView>().Single();
            Assert.Equal(3, view.Model.Axes.Count);
        }
    }
}
