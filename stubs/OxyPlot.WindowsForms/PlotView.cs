// Stand-in for OxyPlot's WinForms view (the OxyPlot.WindowsForms package is not served) that
// hands the drawing to OxyPlot.SkiaSharp: it paints its model as a PNG made by PngExporter at the
// client size. No renderer is rebuilt. It attaches itself to its model, so that
// PlotModel.InvalidatePlot repaints it, and hands the mouse to Controller. Setting Model and
// InvalidatePlot update the model through OxyPlot.Core, so DefaultYAxis and the axes are set for
// the code that reads them.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using OxyPlot.SkiaSharp;

namespace OxyPlot.WindowsForms
{
    public class PlotView : Control, IPlotView
    {
        private PlotModel model;

        private readonly ToolTip tracker = new ToolTip();

        public PlotView()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public PlotModel Model
        {
            get { return model; }
            set
            {
                if (model != null)
                {
                    ((IPlotModel)model).AttachPlotView(null);
                }
                model = value;
                if (model != null)
                {
                    ((IPlotModel)model).AttachPlotView(this);
                }
                InvalidatePlot(false);
            }
        }

        public IPlotController Controller { get; set; }

        /// <summary>
        /// These cursors start as null here, unlike OxyPlot's PlotView, which presets hand and
        /// sizing cursors for them.
        /// </summary>
        public Cursor PanCursor { get; set; }

        public Cursor ZoomHorizontalCursor { get; set; }

        public Cursor ZoomRectangleCursor { get; set; }

        public Cursor ZoomVerticalCursor { get; set; }

        PlotModel IPlotView.ActualModel => model;

        Model IView.ActualModel => model;

        /// <summary>
        /// Stays null until Controller is set, so the mouse does nothing; OxyPlot's PlotView falls
        /// back to a default PlotController instead.
        /// </summary>
        IController IView.ActualController => Controller;

        OxyRect IView.ClientArea => new OxyRect(0, 0, ClientSize.Width, ClientSize.Height);

        public void InvalidatePlot(bool updateData)
        {
            if (model != null)
            {
                ((IPlotModel)model).Update(updateData);
            }
            Invalidate();
        }

        public void ShowTracker(TrackerHitResult trackerHitResult)
        {
            tracker.Show(trackerHitResult.Text, this, (int)trackerHitResult.Position.X + 8, (int)trackerHitResult.Position.Y + 8);
        }

        public void HideTracker()
        {
            tracker.Hide(this);
        }

        public void SetCursorType(CursorType cursorType)
        {
            switch (cursorType)
            {
                case CursorType.Pan:
                    Cursor = PanCursor;
                    break;
                case CursorType.ZoomHorizontal:
                    Cursor = ZoomHorizontalCursor;
                    break;
                case CursorType.ZoomRectangle:
                    Cursor = ZoomRectangleCursor;
                    break;
                case CursorType.ZoomVertical:
                    Cursor = ZoomVerticalCursor;
                    break;
                default:
                    Cursor = Cursors.Default;
                    break;
            }
        }

        // No binding of the controls zooms by rectangle or copies to the clipboard.
        public void ShowZoomRectangle(OxyRect rectangle)
        {
        }

        public void HideZoomRectangle()
        {
        }

        /// <summary>
        /// The text is dropped here, whereas OxyPlot's PlotView puts it on the clipboard.
        /// </summary>
        public void SetClipboardText(string text)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (model == null || ClientSize.Width <= 0 || ClientSize.Height <= 0)
            {
                return;
            }
            using (var stream = new MemoryStream())
            {
                new PngExporter { Width = ClientSize.Width, Height = ClientSize.Height, UseTextShaping = false }.Export(model, stream);
                stream.Position = 0;
                using (var image = Image.FromStream(stream))
                {
                    e.Graphics.DrawImage(image, 0, 0, image.Width, image.Height);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            Capture = true;
            Controller?.HandleMouseDown(this, new OxyMouseDownEventArgs
            {
                ChangedButton = Button(e.Button),
                ClickCount = e.Clicks,
                Position = new ScreenPoint(e.X, e.Y),
                ModifierKeys = Modifiers()
            });
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Controller?.HandleMouseMove(this, MouseArgs(e.Location));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Capture = false;
            Controller?.HandleMouseUp(this, MouseArgs(e.Location));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Controller?.HandleMouseWheel(this, new OxyMouseWheelEventArgs
            {
                Delta = e.Delta,
                Position = new ScreenPoint(e.X, e.Y),
                ModifierKeys = Modifiers()
            });
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Controller?.HandleMouseEnter(this, MouseArgs(PointToClient(MousePosition)));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Controller?.HandleMouseLeave(this, MouseArgs(PointToClient(MousePosition)));
        }

        private static OxyMouseEventArgs MouseArgs(Point location)
        {
            return new OxyMouseEventArgs { Position = new ScreenPoint(location.X, location.Y), ModifierKeys = Modifiers() };
        }

        private static OxyMouseButton Button(MouseButtons button)
        {
            switch (button)
            {
                case MouseButtons.Left:
                    return OxyMouseButton.Left;
                case MouseButtons.Middle:
                    return OxyMouseButton.Middle;
                case MouseButtons.Right:
                    return OxyMouseButton.Right;
                case MouseButtons.XButton1:
                    return OxyMouseButton.XButton1;
                case MouseButtons.XButton2:
                    return OxyMouseButton.XButton2;
                default:
                    return OxyMouseButton.None;
            }
        }

        private static OxyModifierKeys Modifiers()
        {
            var keys = OxyModifierKeys.None;
            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                keys |= OxyModifierKeys.Shift;
            }
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                keys |= OxyModifierKeys.Control;
            }
            if ((ModifierKeys & Keys.Alt) == Keys.Alt)
            {
                keys |= OxyModifierKeys.Alt;
            }
            return keys;
        }
    }
}
