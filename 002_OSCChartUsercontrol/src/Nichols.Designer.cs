namespace OSCChartUsercontrol
{
    partial class Nichols
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Nichols));
            this.plotNichols = new OxyPlot.WindowsForms.PlotView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.plotView_Open_Gain = new OxyPlot.WindowsForms.PlotView();
            this.plotView_Open_Phase = new OxyPlot.WindowsForms.PlotView();
            this.plotView_Close_Gain = new OxyPlot.WindowsForms.PlotView();
            this.plotView_Close_Phase = new OxyPlot.WindowsForms.PlotView();
            this.label_High = new System.Windows.Forms.Label();
            this.label_Mid = new System.Windows.Forms.Label();
            this.label_low = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // plotNichols
            // 
            resources.ApplyResources(this.plotNichols, "plotNichols");
            this.plotNichols.Name = "plotNichols";
            this.plotNichols.PanCursor = System.Windows.Forms.Cursors.Hand;
            this.plotNichols.ZoomHorizontalCursor = System.Windows.Forms.Cursors.SizeWE;
            this.plotNichols.ZoomRectangleCursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.plotNichols.ZoomVerticalCursor = System.Windows.Forms.Cursors.SizeNS;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.plotView_Open_Gain, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.plotView_Open_Phase, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.plotView_Close_Gain, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.plotView_Close_Phase, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // plotView_Open_Gain
            // 
            resources.ApplyResources(this.plotView_Open_Gain, "plotView_Open_Gain");
            this.plotView_Open_Gain.Name = "plotView_Open_Gain";
            this.plotView_Open_Gain.PanCursor = System.Windows.Forms.Cursors.Hand;
            this.plotView_Open_Gain.ZoomHorizontalCursor = System.Windows.Forms.Cursors.SizeWE;
            this.plotView_Open_Gain.ZoomRectangleCursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.plotView_Open_Gain.ZoomVerticalCursor = System.Windows.Forms.Cursors.SizeNS;
            // 
            // plotView_Open_Phase
            // 
            resources.ApplyResources(this.plotView_Open_Phase, "plotView_Open_Phase");
            this.plotView_Open_Phase.Name = "plotView_Open_Phase";
            this.plotView_Open_Phase.PanCursor = System.Windows.Forms.Cursors.Hand;
            this.plotView_Open_Phase.ZoomHorizontalCursor = System.Windows.Forms.Cursors.SizeWE;
            this.plotView_Open_Phase.ZoomRectangleCursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.plotView_Open_Phase.ZoomVerticalCursor = System.Windows.Forms.Cursors.SizeNS;
            // 
            // plotView_Close_Gain
            // 
            resources.ApplyResources(this.plotView_Close_Gain, "plotView_Close_Gain");
            this.plotView_Close_Gain.Name = "plotView_Close_Gain";
            this.plotView_Close_Gain.PanCursor = System.Windows.Forms.Cursors.Hand;
            this.plotView_Close_Gain.ZoomHorizontalCursor = System.Windows.Forms.Cursors.SizeWE;
            this.plotView_Close_Gain.ZoomRectangleCursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.plotView_Close_Gain.ZoomVerticalCursor = System.Windows.Forms.Cursors.SizeNS;
            // 
            // plotView_Close_Phase
            // 
            resources.ApplyResources(this.plotView_Close_Phase, "plotView_Close_Phase");
            this.plotView_Close_Phase.Name = "plotView_Close_Phase";
            this.plotView_Close_Phase.PanCursor = System.Windows.Forms.Cursors.Hand;
            this.plotView_Close_Phase.ZoomHorizontalCursor = System.Windows.Forms.Cursors.SizeWE;
            this.plotView_Close_Phase.ZoomRectangleCursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.plotView_Close_Phase.ZoomVerticalCursor = System.Windows.Forms.Cursors.SizeNS;
            // 
            // label_High
            // 
            resources.ApplyResources(this.label_High, "label_High");
            this.label_High.BackColor = System.Drawing.Color.Lime;
            this.label_High.Name = "label_High";
            // 
            // label_Mid
            // 
            resources.ApplyResources(this.label_Mid, "label_Mid");
            this.label_Mid.BackColor = System.Drawing.Color.Cyan;
            this.label_Mid.Name = "label_Mid";
            // 
            // label_low
            // 
            resources.ApplyResources(this.label_low, "label_low");
            this.label_low.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.label_low.Name = "label_low";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // Nichols
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_High);
            this.Controls.Add(this.label_Mid);
            this.Controls.Add(this.label_low);
            this.Controls.Add(this.plotNichols);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "Nichols";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private OxyPlot.WindowsForms.PlotView plotNichols;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private OxyPlot.WindowsForms.PlotView plotView_Close_Gain;
        private OxyPlot.WindowsForms.PlotView plotView_Close_Phase;
        private OxyPlot.WindowsForms.PlotView plotView_Open_Gain;
        private OxyPlot.WindowsForms.PlotView plotView_Open_Phase;
        private System.Windows.Forms.Label label_High;
        private System.Windows.Forms.Label label_Mid;
        private System.Windows.Forms.Label label_low;
        private System.Windows.Forms.Label label1;
    }
}
