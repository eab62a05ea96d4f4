// Stand-in for OxyPlot's WinForms view (the OxyPlot.WindowsForms package is not served).
// It holds the model and the controller and draws nothing: no renderer is rebuilt. Setting
// Model and InvalidatePlot update the model through OxyPlot.Core, as the real view does before
// it paints, so DefaultYAxis and the axes are set for the code that reads them.
using System.Windows.Forms;

namespace OxyPlot.WindowsForms
{
    public class PlotView : Control
    {
        private PlotModel model;

        public PlotModel Model
        {
            get { return model; }
            set
            {
                model = value;
                InvalidatePlot(false);
            }
        }

        public IPlotController Controller { get; set; }

        public Cursor PanCursor { get; set; }

        public Cursor ZoomHorizontalCursor { get; set; }

        public Cursor ZoomRectangleCursor { get; set; }

        public Cursor ZoomVerticalCursor { get; set; }

        public void InvalidatePlot(bool updateData)
        {
            if (model != null)
            {
                ((IPlotModel)model).Update(updateData);
            }
            Invalidate();
        }
    }
}
